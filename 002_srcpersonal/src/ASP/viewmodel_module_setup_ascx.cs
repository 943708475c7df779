/*
 * Links ViewModel_Module_Setup to its Setup.ascx virtual path. Only the constructor is added, and
 * no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_module_setup_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_module_setup_ascx : global::ViewModel_Module_Setup {

        public viewmodel_module_setup_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/Module/Setup.ascx";
        }
    }
}
