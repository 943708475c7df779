/*
 * Handles the tool strip menu. The new-site, setup and version items ask the dialog box to open by
 * name through Send, and the close item sends a "Close" scripting request through
 * ThinServerUtility.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using ThinServer;

public partial class ViewModel_ToolStripMenu : Extensions.Web.UI.UserControl
{
    #region Web Properties

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)(base.Context.Profile);
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)(base.Context.ApplicationInstance);
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 新增網站。
    /// </summary>
    public void NewWebSiteMenuClick()
    {
        this.Send<DialogBox>(a => a.OpenDialogBox("NewWebSite", "[#VM_Menu1]", null));
    }

    /// <summary>
    /// 關閉。
    /// </summary>
    public void CloseMenuClick()
    {
        // The return value of the request is ignored.
        ThinServerUtility.GetObjectForScriptingRequest("Close");
    }

    /// <summary>
    /// 設置。
    /// </summary>
    public void SetupMenuClick()
    {
        // Setup is the only menu item that passes an info object: a SetupInfo whose Text is the
        // same token used as the dialog title.
        this.Send<DialogBox>(a => a.OpenDialogBox("Setup", "[#VM_Menu2]", new SetupInfo
        {
            Text = "[#VM_Menu2]"
        }));
    }

    /// <summary>
    /// 版本資訊。
    /// </summary>
    public void VersionMenuClick()
    {
        this.Send<DialogBox>(a => a.OpenDialogBox("Version", "[#VM_Menu3]", null));
    }
}
