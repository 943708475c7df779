/*
 * Forwards dialog commands through CommandProvider.Send. Each method passes its own name plus its
 * arguments, in order, as an object array, and the names match View_DialogBox's
 * [BubbleEventMethod] methods.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Extensions.Web.UI;

public class DialogBox : CommandProvider
{
    public void OpenDialogBox(string name, string text, object service) { base.Send("OpenDialogBox", new object[] { name, text, service }); }
    public void SetDialogBoxSize(Control control, string width, string height) { base.Send("SetDialogBoxSize", new object[] { control, width, height }); }
    public void Close(Control control) { base.Send("Close", new object[] { control }); }
}
