/*
 * Links ViewModel_Module_NewWebSite to its NewWebSite.ascx virtual path. Only the constructor is
 * added, and no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_module_newwebsite_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_module_newwebsite_ascx : global::ViewModel_Module_NewWebSite {

        public viewmodel_module_newwebsite_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/Module/NewWebSite.ascx";
        }
    }
}
