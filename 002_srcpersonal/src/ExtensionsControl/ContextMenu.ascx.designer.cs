public partial class ExtensionsControl_ContextMenu
{
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
}
