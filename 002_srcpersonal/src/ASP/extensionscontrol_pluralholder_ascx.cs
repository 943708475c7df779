/*
 * Links ExtensionsControl_PluralHolder to its PluralHolder.ascx virtual path. This class builds no
 * child controls and adds nothing beyond the constructor.
 */
namespace ASP {

    /// <summary>
    /// extensionscontrol_pluralholder_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_pluralholder_ascx : global::ExtensionsControl_PluralHolder {

        public extensionscontrol_pluralholder_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/PluralHolder.ascx";
        }
    }
}
