namespace Extensions.Web.UI
{
    using System.Web.UI;

    /// <summary>Control tree navigation used by the data bound control helpers; honours <see cref="IFindControlProvider"/>.</summary>
    public static class ControlExtensions
    {
        /// <summary>Gets the parent control, or the parent a <see cref="IFindControlProvider"/> names.</summary>
        public static Control GetParent(this Control control)
        {
            // A provider replaces the real parent entirely, and a null from it ends upward
            // searches.
            IFindControlProvider provider = control as IFindControlProvider;
            return (provider != null) ? provider.Parent : control.Parent;
        }

        /// <summary>Gets the naming container, or the naming container a <see cref="IFindControlProvider"/> names.</summary>
        public static Control GetNamingContainer(this Control control)
        {
            IFindControlProvider provider = control as IFindControlProvider;
            // A null naming container from a provider makes DataBoundControlHelperFindControl by
            // ID return null.
            return (provider != null) ? provider.NamingContainer : control.NamingContainer;
        }
    }
}

namespace System.Web.UI
{
    /// <summary>A control that gives the control helpers another parent and naming container to search from.</summary>
    public interface IFindControlProvider
    {
        Control Parent { get; }

        Control NamingContainer { get; }
    }
}
