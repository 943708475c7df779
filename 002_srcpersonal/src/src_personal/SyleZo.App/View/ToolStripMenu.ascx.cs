/*
 * Code-behind for a SyleZoControl-based control whose Page_Load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SyleZo.Information;
using SyleZo.App.Business;


namespace SyleZo.App.View
{
    public partial class ToolStripMenu : SyleZoControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
