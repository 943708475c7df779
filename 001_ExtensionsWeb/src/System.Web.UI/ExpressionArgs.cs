/*
 * Parses a comma-separated binding spec. The one part without "=" is the expression, and
 * Name=value parts set the control ID, type, service, message, argument, binding mode and binding
 * event. Splitting keeps commas inside brackets with their part, and the constructor throws when
 * no expression is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq.Expressions;
using Extensions.Linq;

namespace System.Web.UI
{
	class ExpressionArgs
	{
		private string _propertyExpression;
		private string _propertyControlID;
		private string _propertyControlType;
		private string _propertyServiceType;
		private string _propertyMessageArgument;
		private string _propertyArgument;
		private ViewModel.BindingType _bindingType;
		private ViewModel.BindingEvent _bindingEvent;

		public string Expression { get { return _propertyExpression; } }
		public string PropertyControlID { get { return _propertyControlID; } }
		public string PropertyControlType { get { return _propertyControlType; } }
		public string PropertyServiceType { get { return _propertyServiceType; } }
		public string PropertyMessageArgument { get { return _propertyMessageArgument; } }
		public string Argument { get { return _propertyArgument; } }
		/// <summary>
		/// True only for a bare name with no ID, Type, Service or Message set; Argument is not
		/// considered. Example: "Title" gives true, while "Item.Title" or "Items[0]" gives false.
		/// </summary>
		public bool IsBuildViewModelBase
		{
			get
			{
				return string.IsNullOrEmpty(PropertyControlID) && string.IsNullOrEmpty(PropertyControlType)
					&& string.IsNullOrEmpty(PropertyServiceType) && string.IsNullOrEmpty(PropertyMessageArgument)
					&& !Expression.Contains(".") && !Expression.Contains("[") && !Expression.Contains("]");
			}
		}
		public virtual ViewModel.BindingType BindingType { get { return _bindingType; } }
		public virtual ViewModel.BindingEvent BindingEvent { get { return _bindingEvent; } }

		public ExpressionArgs(string propertyExpression)
		{
			// These defaults stay unless Mode or Life names a recognised value; unknown values and
			// unknown names are ignored.
			_bindingType = ViewModel.BindingType.Default;
			_bindingEvent = ViewModel.BindingEvent.PreRender;
			foreach (string item in SplitPropertyExpression(propertyExpression))
			{
				if (!item.Contains("="))
				{
					// A later part without "=" replaces an earlier one.
					_propertyExpression = item.Trim();
					continue;
				}
				else
				{
					// Splits at the first "=", so a value may itself contain "=".
					string name = item.Remove(item.IndexOf("="));
					string value = item.Substring(item.IndexOf("=") + 1);
					switch (name.Trim())
					{
						case "ID":
							_propertyControlID = value.Trim();
							break;
						case "Type":
							_propertyControlType = value.Trim();
							break;
						case "Service":
							_propertyServiceType = value.Trim();
							break;
						case "Message":
							_propertyMessageArgument = value.Trim();
							break;
						case "Mode":
							if (value.Trim() == "OneWay")
								_bindingType = ViewModel.BindingType.OneWay;
							else if (value.Trim() == "TwoWay")
								_bindingType = ViewModel.BindingType.TwoWay;
							break;
						case "Life":
							if (value.Trim() == "Load")
								_bindingEvent = ViewModel.BindingEvent.Load;
							else if (value.Trim() == "PreRender")
								_bindingEvent = ViewModel.BindingEvent.PreRender;
							break;
						case "Argument":
							_propertyArgument = value.Trim();
							break;
					}
				}
			}
			if (string.IsNullOrEmpty(_propertyExpression))
				throw new Exception("Extensions.ViewModel: Expression format error.");
		}

		/// <summary>
		/// Splits on commas, except that a part whose text before the next comma holds "[" runs to
		/// the first comma after the first "]". Replacing "][" with "||" keeps indices aligned
		/// while skipping adjacent bracket pairs. Example: "Items[a,b], ID=x" yields "Items[a,b]"
		/// and " ID=x". If no comma follows the bracket, the rest is yielded whole.
		/// </summary>
		private IEnumerable<string> SplitPropertyExpression(string propertyExpression)
		{
			while (propertyExpression.Contains(","))
			{
				string item = propertyExpression.Remove(propertyExpression.IndexOf(","));
				if (item.Contains("["))
				{
					int index = propertyExpression.Replace("][", "||").IndexOf("]");
					index = propertyExpression.IndexOf(",", index);
					if (index >= 0)
					{
						item = propertyExpression.Remove(index);
						yield return item;
						propertyExpression = propertyExpression.Substring(index + 1);
					}
					else
						break;
				}
				else
				{
					yield return item;
					propertyExpression = propertyExpression.Substring(propertyExpression.IndexOf(",") + 1);
				}
			}
			yield return propertyExpression;
		}

	}
}
