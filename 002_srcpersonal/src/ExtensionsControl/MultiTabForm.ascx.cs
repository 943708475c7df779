using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 多頁籤表單：TabForm 的頁籤、選取的頁籤與表單所在的區域。
/// </summary>
public class ExtensionsControl_MultiTabForm : Extensions.Web.UI.UserControl
{
    protected ASP.extensionscontrol_stylelink_ascx StyleLink1;
    protected UpdatePanel UpdatePanel1;
    protected PlaceHolder TabsPlaceHolder;
    protected UpdatePanel UpdatePanel2;
    protected Table Table1;
    protected TableRow TabRow;
    protected PlaceHolder SeparatePlaceHolder;
    protected UpdatePanel UpdatePanel3;
    protected PlaceHolder MultiViewPlaceHolder;
    protected PlaceHolder FootPlaceHolder;
}
