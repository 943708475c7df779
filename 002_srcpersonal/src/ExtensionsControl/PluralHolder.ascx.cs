/*
 * All behavior comes from the inherited base class, and the Page_Load handler here is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ExtensionsControl_PluralHolder : Extensions.Web.UI.WebControls.PluralHolder
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
