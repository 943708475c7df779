/*
 * Exposes a tab header's text and closability through the Label1 and LinkButton2 fields. Those
 * fields are assigned only when the derived control builds its children, so Text and CanClose
 * throw NullReferenceException if used before that.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Extensions.Web.UI;

public class ExtensionsControl_MultiTabForm_Tab : Extensions.Web.UI.UserControl
{
    protected Label Label1;
    protected LinkButton LinkButton1;
    protected LinkButton LinkButton2;

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    public string Text
    {
        set
        {
            this.Label1.Text = value;
        }
        get
        {
            return this.Label1.Text;
        }
    }

    /// <summary>
    /// Hiding the close button removes it from the rendered output, so the tab cannot raise its
    /// TabClose command.
    /// </summary>
    public bool CanClose
    {
        get
        {
            return this.LinkButton2.Visible;
        }
        set
        {
            this.LinkButton2.Visible = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
