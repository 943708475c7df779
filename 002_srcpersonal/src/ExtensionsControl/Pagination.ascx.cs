/*
 * All behavior comes from the inherited base class, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ExtensionsControl_Pagination : Extensions.Web.UI.WebControls.Pagination
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
