using System.Collections.Generic;
using System.Web.UI;

namespace Flash.Web.UI
{
	/// <summary>Limits the form values a Flash <see cref="UserControl"/> may use to the names it set while it was created (kept in its view state, so for its later events too).</summary>
	internal class Circumscription
	{
		private readonly UserControl _control;

		public Circumscription(UserControl control)
		{
			_control = control;
		}

		public bool IsRecording { get; private set; }

		// The recorded names, in the control's view state (the same getter UserControl tracks it with).
		private List<string> Names
		{
			get { return new List<string>(ViewState["ValueNames"] as string[] ?? new string[0]); }
			set { ViewState["ValueNames"] = value.ToArray(); }
		}

		private StateBag ViewState
		{
			get { return new Extensions.Linq.ComponentOperator().GetProperty<Control, StateBag>(_control, UserControl.ViewStateGetter); }
		}

		public void BeginRecord()
		{
			// Starting a record discards any earlier names, so the names set during one creation
			// make up the whole allowed set.
			Names = new List<string>();
			IsRecording = true;
		}

		public void EndRecord()
		{
			IsRecording = false;
		}

		public void RecordValueName(string name)
		{
			List<string> names = Names;
			if (!names.Contains(name))
			{
				names.Add(name);
				// Names hands out a new list on each read, so the added name is kept only once the
				// list is assigned back to view state.
				Names = names;
			}
		}

		/// <summary>Whether the value name may be used: always while recording, else only a recorded one (when any was recorded).</summary>
		public bool CheckValueName(string name)
		{
			if (IsRecording)
				return true;
			List<string> names = Names;
			return names.Count == 0 || names.Contains(name);
		}
	}
}
