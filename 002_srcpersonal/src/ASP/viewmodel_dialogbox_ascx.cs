/*
 * Links ViewModel_DialogBox to its DialogBox.ascx virtual path. Only the constructor is added, and
 * no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_dialogbox_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_dialogbox_ascx : global::ViewModel_DialogBox {

        public viewmodel_dialogbox_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/DialogBox.ascx";
        }
    }
}
