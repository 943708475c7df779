public partial class ExtensionsControl_MultiTabForm_SelectedTab
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
}
