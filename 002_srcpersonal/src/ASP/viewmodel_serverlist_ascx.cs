/*
 * Links ViewModel_ServerList to its ServerList.ascx virtual path. Only the constructor is added,
 * and no child controls are built.
 */
namespace ASP {

    /// <summary>
    /// viewmodel_serverlist_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class viewmodel_serverlist_ascx : global::ViewModel_ServerList {

        public viewmodel_serverlist_ascx() {
            this.AppRelativeVirtualPath = "~/ViewModel/ServerList.ascx";
        }
    }
}
