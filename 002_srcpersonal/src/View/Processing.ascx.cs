/*
 * Adds the Processing.js script include on a page's first request but not on postbacks. The
 * stylesheet comes from StyleLink1.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class View_Processing : Extensions.Web.UI.UserControl
{
    protected ASP.extensionscontrol_stylelink_ascx StyleLink1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // ResolveClientUrl maps the "~" path relative to the page's URL, and the type plus the
            // key "Processing" identify this include to ScriptManager.
            ScriptManager.RegisterClientScriptInclude(this.Page, base.GetType(), "Processing", this.Page.ResolveClientUrl("~/Scripts/Processing.js"));
        }
    }

    protected new DefaultProfile Profile
    {
        get
        {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
