/*
 * Code-behind for a user control that rebinds TreeAccordion1 through the BubbleEventMethod-marked
 * ServerListDataBind, and turns web type codes into display labels.
 */
using System;
using System.Web.UI.WebControls;
using Extensions.Web.UI;

public partial class View_ServerList
    : UserControl
{
    #region Event Handler

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    [BubbleEventMethod]
    protected void ServerListDataBind()
    {
        TreeAccordion1.DataBind();
    }

    #endregion

    #region Protected Methods

    protected string GetWebTypeName(string webType)
    {
        // Only "0" and "1" have labels; any other code, null included, falls to default and yields
        // an empty string.
        switch (webType)
        {
            case "0":
                return "HTML";
            case "1":
                return "ASP.NET";
            default:
                return string.Empty;
        }
    }

    #endregion
}
