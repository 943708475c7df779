public partial class View_ToolStripMenu
{
    protected ASP.viewmodel_toolstripmenu_ascx ViewModel;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
    protected System.Web.UI.WebControls.LinkButton LinkButton2;
    protected System.Web.UI.WebControls.LinkButton LinkButton3;
    protected System.Web.UI.WebControls.LinkButton LinkButton4;
}
