/*
 * Adds a stylesheet from the client side. Page_Load includes the helper script only on full
 * requests. OnPreRender emits an AppendStylesheet call for the resolved CssUrl on every request,
 * including partial postbacks, whenever CssUrl is set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ExtensionsControl_StyleLink : Extensions.Web.UI.UserControl
{
    #region Page

    protected override void OnPreRender(EventArgs e)
    {
        if (!string.IsNullOrEmpty(this.CssUrl))
        {
            var url = this.Page.ResolveClientUrl(this.CssUrl);
            // The resolved URL is used as the block key, so two instances that point at the same
            // stylesheet register the call only once per response.
            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), url, "AppendStylesheet('" + url + "');", true);
        }

        base.OnPreRender(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ScriptManager manager = ScriptManager.GetCurrent(this.Page);
        if (manager == null || !manager.IsInAsyncPostBack) // a full postback renders the page anew
        {
            ScriptManager.RegisterClientScriptInclude(this.Page, this.GetType(), "StyleLink", this.Page.ResolveClientUrl("~/Scripts/ExtensionsControl/StyleLink.js"));
        }
    }

    #endregion

    [ViewStateProperty]
    public string CssUrl { get; set; }
}
