/*
 * Page class for the default page. It declares fields for its script manager, menu, server list,
 * dialog box and processing controls, two UpdatePanels and the form, plus typed accessors for the
 * profile and the application instance. IRequiresSessionState gives its requests read-write
 * session state, and Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using __ASP;
using Extensions.Web.UI;
using Extensions;
using AjaxControlToolkit;
using ASP;

public class Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ToolkitScriptManager ToolkitScriptManager1;
    protected ASP.view_toolstripmenu_ascx ToolStripMenu1;
    protected UpdatePanel smoothmenu;
    protected ASP.view_serverlist_ascx ServerList1;
    protected UpdatePanel container;
    protected ASP.view_dialogbox_ascx DialogBox1;
    protected ASP.view_processing_ascx Processing1;
    protected HtmlForm form1;

    protected new DefaultProfile Profile
    {
        get
        {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Throws InvalidCastException if the running application class is not global_asax.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
