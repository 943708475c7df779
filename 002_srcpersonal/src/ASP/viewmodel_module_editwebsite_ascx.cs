/*
 * Links ViewModel_Module_EditWebSite to its EditWebSite.ascx virtual path. Only the constructor is
 * added, and no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_module_editwebsite_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_module_editwebsite_ascx : global::ViewModel_Module_EditWebSite {

        public viewmodel_module_editwebsite_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/Module/EditWebSite.ascx";
        }
    }
}
