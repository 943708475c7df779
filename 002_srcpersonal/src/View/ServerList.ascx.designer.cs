public partial class View_ServerList
{
    protected ASP.extensionscontrol_stylelink_ascx StyleLink1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASP.viewmodel_serverlist_ascx ViewModel;
    protected ASP.extensionscontrol_freedatasource_ascx FreeDataSource1;
    protected ASP.extensionscontrol_treeaccordion_ascx TreeAccordion1;
    protected System.Web.UI.WebControls.Button Button1;
}
