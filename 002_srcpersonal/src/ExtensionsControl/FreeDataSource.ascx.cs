/*
 * Code-behind base for FreeDataSource.ascx. It adds no behaviour to the library's FreeDataSource
 * besides typed Profile and ApplicationInstance accessors, each a direct cast of the current
 * context's object.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public class ExtensionsControl_FreeDataSource : Extensions.Web.UI.WebControls.FreeDataSource {

    protected new DefaultProfile Profile {
        get {
            return (DefaultProfile)Context.Profile;
        }
    }

    /// <summary>
    /// The cast fails with InvalidCastException unless the running application instance is
    /// ASP.global_asax.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
    }
}
