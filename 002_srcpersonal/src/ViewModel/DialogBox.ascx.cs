/*
 * Receives dialog requests, such as the ones the server list and menu send with Send<DialogBox>.
 * Each request gives a dialog name, title text and an optional info object, and OpenDialogBox
 * forwards them through Raise to the DialogBox handler.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using SyleZo.Service.Client.ManagementService;
using ThinServer;
using System.Xml.Linq;
using System.ServiceModel;

public partial class ViewModel_DialogBox : Extensions.Web.UI.UserControl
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

    #region Method

    /// <summary>
    /// 打開對話方塊。
    /// </summary>
    [MessageNotifyMethod]
    public void OpenDialogBox(string name, string text, object service)
    {
        // All three arguments pass through as given; service may be null, as the new-site and
        // version requests send it.
        this.Raise<DialogBox>(a => a.OpenDialogBox(name, text, service));
    }

    #endregion
}
