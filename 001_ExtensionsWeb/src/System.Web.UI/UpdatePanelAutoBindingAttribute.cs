using System;

namespace System.Web.UI
{
    /// <summary>
    /// Marks a view whose ViewModel bindings update their conditional <see cref="UpdatePanel"/>:
    /// bound events become async postback triggers and a changed bound value calls <see cref="UpdatePanel.Update"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class UpdatePanelAutoBindingAttribute : Attribute
    {
        public bool IsAutoBinding { get; private set; }

        public UpdatePanelAutoBindingAttribute()
            : this(true)
        {
        }

        /// <summary>
        /// Only one may apply, so false on a derived class overrides an inherited attribute and
        /// switches auto binding off.
        /// </summary>
        public UpdatePanelAutoBindingAttribute(bool isAutoBinding)
        {
            IsAutoBinding = isAutoBinding;
        }

        /// <summary>Whether the view's class carries the attribute switched on.</summary>
        internal static bool GetUpdatePanelIsAutoBinding(Control view)
        {
            UpdatePanelAutoBindingAttribute attribute = (UpdatePanelAutoBindingAttribute)Attribute.GetCustomAttribute(view.GetType(), typeof(UpdatePanelAutoBindingAttribute), true);
            // A class without the attribute does not auto bind.
            return attribute != null && attribute.IsAutoBinding;
        }
    }
}
