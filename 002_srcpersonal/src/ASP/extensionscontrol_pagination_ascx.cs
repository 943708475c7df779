/*
 * Links ExtensionsControl_Pagination to its Pagination.ascx virtual path. This class builds no
 * child controls and adds nothing beyond the constructor.
 */
namespace ASP {

    /// <summary>
    /// extensionscontrol_pagination_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_pagination_ascx : global::ExtensionsControl_Pagination {

        public extensionscontrol_pagination_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/Pagination.ascx";
        }
    }
}
