/*
 * Code-behind for a user control that exposes its label's text as Text and its link button's
 * visibility as CanClose.
 */
using Extensions.Web.UI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ExtensionsControl_MultiTabForm_SelectedTab : Extensions.Web.UI.UserControl
{
    public string Text
    {
        get { return Label1.Text; }
        set { Label1.Text = value; }
    }
    /// <summary>
    /// CanClose reads and writes LinkButton1.Visible directly, so it keeps no separate state.
    /// </summary>
    public bool CanClose
    {
        get { return LinkButton1.Visible; }
        set { LinkButton1.Visible = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
