using System;
using System.Collections.Generic;

namespace System.Web.UI
{
	/// <summary>A view that names its view model for the <see cref="ViewModel"/> bindings.</summary>
	public interface IView
	{
		object ViewModel { get; }
	}

	/// <summary>A view model that names the model its bindings may also read and write.</summary>
	public interface IViewModel
	{
		object Model { get; }
	}

	/// <summary>A view that collects the bindings made on its controls.</summary>
	public interface IViewBindingsAccessor
	{
		ICollection<ViewBinding> ViewBindings { get; }
	}

	/// <summary>One binding of a control member to a view model expression.</summary>
	public class ViewBinding
	{
		private readonly ExpressionArgs _expressionArgs;

		public Control Control { get; private set; }
		public string Name { get; private set; }
		public Type PropertyType { get; private set; }
		public string Expression { get { return _expressionArgs.Expression; } }

		/// <summary>
		/// Only this assembly creates bindings; Expression is read from the ExpressionArgs given
		/// here.
		/// </summary>
		internal ViewBinding(Control control, string name, Type propertyType, ExpressionArgs expressionArgs)
		{
			Control = control;
			Name = name;
			PropertyType = propertyType;
			_expressionArgs = expressionArgs;
		}
	}
}
