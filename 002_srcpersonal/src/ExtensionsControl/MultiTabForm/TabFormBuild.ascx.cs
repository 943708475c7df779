/*
 * Base class for the TabFormBuild user control. It adds only typed Profile and ApplicationInstance
 * accessors and an empty Page_Load, and it declares no child control fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Extensions.Web.UI;

public class ExtensionsControl_MultiTabForm_TabFormBuild : Extensions.Web.UI.UserControl
{
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// Hides the base member; the cast throws InvalidCastException if the running application
    /// instance is not ASP.global_asax.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
