/*
 * Links ViewModel_ToolStripMenu to its ToolStripMenu.ascx virtual path. Only the constructor is
 * added, and no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_toolstripmenu_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_toolstripmenu_ascx : global::ViewModel_ToolStripMenu {

        public viewmodel_toolstripmenu_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/ToolStripMenu.ascx";
        }
    }
}
