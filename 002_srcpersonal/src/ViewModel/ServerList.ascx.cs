/*
 * Backs the server list view. It reads site records from the data service over a local named pipe
 * and asks ThinServerUtility whether a site is running. It also handles the row buttons that
 * start, stop, open, edit and delete sites. Each handler parses the site ID from the button's
 * CommandArgument, opens a fresh client for one call and closes it. Start, stop and delete then
 * raise ServerListDataBind on ServerList, while edit and new-site requests go to the dialog box
 * through Send.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using SyleZo.Service.Client.ManagementService;
using SyleZo.Service.Client.DataService;
using ThinServer;
using System.Collections.Generic;
using System.ServiceModel;
using SyleZo.Information;
using System.Xml.Linq;

public partial class ViewModel_ServerList : Extensions.Web.UI.UserControl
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
    /// 取得網站列表資料。
    /// </summary>
    public IEnumerable<object> GetServerListData()
    {
        // Because this method is an iterator, the client is created and the service called only
        // when the result is first enumerated, not when the method returns.
        SyleZoDataServiceClient service = new SyleZoDataServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));

        WebSite[] allWebSite = service.GetAllWebSiteList();
        // The whole array is fetched before Close, so the loop below reads only local data.
        service.Close();

        foreach (WebSite item in allWebSite)
        {
            // Each row is an anonymous object with seven properties copied from the WebSite; their
            // names are all that consumers of this sequence see.
            yield return new
            {
                WebName = item.WebName,
                WebID = item.WebID,
                WebPath = item.WebPath,
                WebType = item.WebType,
                HostName = item.HostName,
                Port = item.Port,
                DefaultFile = item.DefaultFile
            };
        }
    }

    /// <summary>
    /// 網站列表重新繫結。
    /// </summary>
    [MessageNotifyMethod]
    public void ServerListDataBind()
    {
        this.Raise<ServerList>(a => a.ServerListDataBind());
    }

    /// <summary>
    /// 取得網站是否運行中
    /// </summary>
    public bool GetWebSiteIsOpen(string webID)
    {
        try
        {
            // Any exception, from the request or from bool.Parse, returns false: a reply of "True"
            // gives true, while "yes" throws FormatException and gives false.
            return bool.Parse(ThinServerUtility.GetObjectForScriptingRequest(string.Format("GetWebSiteIsOpen?webID={0}", webID)));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 取得網站是否運行中
    /// </summary>
    public bool GetWebSiteIsOpenByName(string webName)
    {
        // 連接服務
        SyleZoDataServiceClient service = new SyleZoDataServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));

        // The name lookup only supplies WebID; the running check itself goes through
        // GetWebSiteIsOpen, so a failed request there also reads as not running.
        WebSite webSite = service.GetWebSiteByName(webName);
        service.Close();
        return GetWebSiteIsOpen(webSite.WebID.ToString());
    }

    /// <summary>
    /// 啟動伺服器。
    /// </summary>
    public void ServerStartClick(object sender)
    {
        // CommandArgument must hold a numeric site ID; text such as "abc" makes int.Parse throw
        // before any service call is made.
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());

        SyleZoManagementServiceClient service = new SyleZoManagementServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoManagementService"));

        // Success and PortAlreadyInUse both rebind the list. Every result other than Success
        // registers a client alert, which setTimeout delays by 100 ms.
        switch (service.StartServer(webID))
        {
            case StartServerResultType.Success:

                this.Raise<ServerList>(a => a.ServerListDataBind());
                break;
            case StartServerResultType.PortAlreadyInUse:

                this.Raise<ServerList>(a => a.ServerListDataBind());
                ScriptManager.RegisterClientScriptBlock(base.Page, GetType(), "", "setTimeout(function(){alert('[#VM_List1]');},100);", true);
                break;
            case StartServerResultType.AssemblyVersionIsLess35:

                ScriptManager.RegisterClientScriptBlock(base.Page, GetType(), "", "setTimeout(function(){alert('[#VM_List2]');},100);", true);
                break;
            default:

                ScriptManager.RegisterClientScriptBlock(base.Page, GetType(), "", "setTimeout(function(){alert('[#VM_List3]');},100);", true);
                break;
        }
        // The client is closed after whichever branch ran.
        service.Close();
    }

    /// <summary>
    /// 停止伺服器。
    /// </summary>
    public void ServerStopClick(object sender)
    {
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());

        SyleZoManagementServiceClient service = new SyleZoManagementServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoManagementService"));

        service.StopServer(webID);
        service.Close();
        // The rebind is raised only after StopServer has returned and the client is closed.
        this.Raise<ServerList>(a => a.ServerListDataBind());
    }

    /// <summary>
    /// 開啟伺服器首頁。
    /// </summary>
    public void ServerOpenHomePageClick(object sender)
    {
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());
        // The site ID goes into the query string of the scripting request, and the reply is
        // ignored; the open-file-path handler below works the same way.
        ThinServerUtility.GetObjectForScriptingRequest(string.Format("OpenServerHomePage?webID={0}", webID));
    }

    /// <summary>
    /// 開啟伺服器檔案位置。
    /// </summary>
    public void ServerOpenFilePathClick(object sender)
    {
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());
        ThinServerUtility.GetObjectForScriptingRequest(string.Format("OpenServerFilePath?webID={0}", webID));
    }

    /// <summary>
    /// 編輯網站資料。
    /// </summary>
    public void ServerEditClick(object sender)
    {
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());

        SyleZoDataServiceClient service = new SyleZoDataServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));

        // The site record is read only for its WebName, which becomes the dialog title; only WebID
        // goes on, inside EditWebSiteInfo.
        WebSite webSite = service.GetWebSite(webID);
        service.Close();

        this.Send<DialogBox>(a => a.OpenDialogBox("EditWebSite", webSite.WebName, new EditWebSiteInfo { WebID = webSite.WebID }));
    }

    /// <summary>
    /// 刪除伺服器。
    /// </summary>
    public void ServerDeleteClick(object sender)
    {
        int webID = int.Parse(((IButtonControl)sender).CommandArgument.ToString());

        // 連接服務
        SyleZoDataServiceClient service = new SyleZoDataServiceClient(
            new NetNamedPipeBinding(),
            new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));

        service.DeleteWebSite(webID);
        service.Close();
        // The rebind is raised after DeleteWebSite returns, so the list is read after the delete
        // call.
        this.Raise<ServerList>(a => a.ServerListDataBind());
    }

    /// <summary>
    /// 新增網站。
    /// </summary>
    public void NewWebSiteClick()
    {
        // Passes null as the info object, unlike the edit request, which sends EditWebSiteInfo
        // with the site ID.
        this.Send<DialogBox>(a => a.OpenDialogBox("NewWebSite", "[#VM_List4]", null));
    }
}
