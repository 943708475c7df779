/*
 * Handles creating a new site record through the same named-pipe data service. Save validates the
 * name and path with the same chains as the edit dialog, but it checks uniqueness unconditionally
 * because there is no stored record to compare against. With any warning, it sends the keys to
 * WarningSummary and stops. Otherwise it inserts the site, asks ServerList to rebind and raises a
 * close to DialogBox. No host name or port is set here.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ThinServer;
using SyleZo.Service.Client.DataService;

public partial class ViewModel_Module_NewWebSite : Extensions.Web.UI.UserControl
{
    #region Page

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    #endregion

    [ViewStateProperty]
    public string WebName { get; set; }

    [ViewStateProperty]
    public string WebPath { get; set; }

    [ViewStateProperty("0")]
    public string WebType { get; set; }

    public void SelectWebPath()
    {
        var currentPath = ThinServerUtility.GetObjectForScriptingRequest("SelectPath");
        if (!string.IsNullOrEmpty(currentPath))
        {
            // Trailing separators collapse into exactly one, e.g. D:\web\\ becomes D:\web\; an
            // empty reply leaves WebPath unchanged.
            this.WebPath = currentPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        }
    }

    public void Save()
    {
        var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        var warning = new List<string>();
        if (string.IsNullOrEmpty(this.WebName))
        {
            warning.Add("[#VM_NewSite1]");
        }
        else if (this.WebName.Length > 50)
        {
            warning.Add("[#VM_NewSite2]");
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(this.WebName, @"[^a-zA-Z0-9_]+"))
        {
            // Reached when the name contains any character other than ASCII letters, digits or
            // underscore, e.g. "a b" fails on the space.
            warning.Add("[#VM_NewSite3]");
        }
        // 檢查是否已經存在
        else if (service.CheckWebSiteWebName(this.WebName))
        {
            // Any existing site with this name counts as a clash, because there is no current
            // record to exclude.
            warning.Add("[#VM_NewSite4]");
        }

        // 檢查網站目錄
        if (string.IsNullOrEmpty(this.WebPath))
        {
            warning.Add("[#VM_NewSite5]");
        }
        else if (this.WebPath.Length > 300)
        {
            warning.Add("[#VM_NewSite6]");
        }
        else if (!System.IO.Directory.Exists(this.WebPath))
        {
            warning.Add("[#VM_NewSite7]");
        }
        // 檢查是否已經存在
        else if (service.CheckWebSiteWebPath(this.WebPath))
        {
            // An existing site that uses this path blocks the insert, just as a duplicate name
            // does.
            warning.Add("[#VM_NewSite8]");
        }

        if (warning.Count > 0)
        {
            this.Send<WarningSummary>((a) =>
            {
                a.ShowWarning(this, warning);
            });
            service.Close();
            return;
        }

        // 新增網站
        var website = new WebSite();
        // The WebSite object only holds the normalized values that are passed field by field to
        // InsertWebSite.
        website.WebName = this.WebName;
        website.WebPath = this.WebPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        website.WebType = this.WebType;
        service.InsertWebSite(website.WebName, website.WebPath, website.WebType);
        service.Close();

        // 更新伺服器列表
        this.Send<ServerList>((a) =>
        {
            // After the insert, ServerList is asked to rebind, and then DialogBox is raised to
            // close this control.
            a.ServerListDataBind();
        });

        // 關閉 Dialog
        this.Raise<DialogBox>((a) =>
        {
            a.Close(this);
        });
    }

    public void Cancel()
    {
        // 關閉 Dialog
        this.Raise<DialogBox>((a) =>
        {
            a.Close(this);
        });
    }
}
