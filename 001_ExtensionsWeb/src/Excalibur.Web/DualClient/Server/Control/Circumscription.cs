using System.Collections.Generic;

namespace Flash.Web.UI
{
	/// <summary>Limits the form values a Flash <see cref="UserControl"/> may use to the names it set while it was created.</summary>
	internal class Circumscription
	{
		private readonly UserControl _control;
		private readonly HashSet<string> _names = new HashSet<string>();

		public Circumscription(UserControl control)
		{
			_control = control;
		}

		public bool IsRecording { get; private set; }

		public void BeginRecord()
		{
			_names.Clear();
			IsRecording = true;
		}

		public void EndRecord()
		{
			IsRecording = false;
		}

		public void RecordValueName(string name)
		{
			_names.Add(name);
		}

		/// <summary>Whether the value name may be used: always while recording, else only a recorded one (when any was recorded).</summary>
		public bool CheckValueName(string name)
		{
			return IsRecording || _names.Count == 0 || _names.Contains(name);
		}
	}
}
