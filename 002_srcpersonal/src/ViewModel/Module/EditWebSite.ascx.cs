/*
 * Handles editing of an existing site record kept by a data service that is reached over a local
 * named pipe. On the first request, Page_Load takes the site ID from a located EditWebSiteInfo,
 * fetches the record and copies its fields into view-state properties, so later postbacks work
 * from those values. Save fetches the record again and validates each field group. It then either
 * sends the collected warning keys to WarningSummary or writes the update, asks ServerList to
 * rebind and raises a close to DialogBox. Cancel only raises the close.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ThinServer;
using SyleZo.Service.Client;
using SyleZo.Service.Client.DataService;

public partial class ViewModel_Module_EditWebSite : Extensions.Web.UI.UserControl
{
    #region Page

    protected void Page_Load(object sender, EventArgs e)
    {
        // 只有第一次要做
        if (!this.IsPostBack)
        {
            var args = (EditWebSiteInfo)DataBoundControlHelperGetService(this, typeof(EditWebSiteInfo));
            // When no EditWebSiteInfo is available, nothing is loaded and every property keeps its
            // default value, so WebID stays 0.
            if (args != null)
            {
                var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));

                this.WebID = args.WebID;

                // 取得網站資訊
                var website = service.GetWebSite(this.WebID);
                service.Close();
                this.WebName = website.WebName;
                this.WebPath = website.WebPath;
                this.WebType = website.WebType;
                this.IsAutoSwitch = website.IsAutoSwitch;
                this.HostName = website.HostName;
                // Port is kept as text; Save checks it with int.TryParse before parsing it back
                // into the record.
                this.Port = website.Port.ToString();
                this.DefaultFile = website.DefaultFile;
            }
        }
    }

    #endregion

    [ViewStateProperty]
    public int WebID { get; set; }

    [ViewStateProperty]
    public string WebName { get; set; }

    [ViewStateProperty]
    public string WebPath { get; set; }

    [ViewStateProperty]
    public string WebType { get; set; }

    [ViewStateProperty]
    public string HostName { get; set; }

    [ViewStateProperty]
    public string Port { get; set; }

    [ViewStateProperty]
    public bool IsAutoSwitch { get; set; }

    [ViewStateProperty]
    public string DefaultFile { get; set; }

    public void SelectWebPath()
    {
        // An empty reply leaves WebPath unchanged. Otherwise, trailing separators are collapsed
        // into exactly one, e.g. C:\site\\ becomes C:\site\.
        var currentPath = ThinServerUtility.GetObjectForScriptingRequest("SelectPath");
        if (!string.IsNullOrEmpty(currentPath))
        {
            this.WebPath = currentPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        }
    }

    public void Save()
    {
        var warning = new List<string>();

        // 原始資料
        var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        // The stored record supplies the current name and path for the duplicate checks, and it is
        // also the object that is updated later.
        var website = service.GetWebSite(this.WebID);

        // The else-if chain stops each field group at its first failure, but every group still
        // runs, so one Save can report several keys, e.g. an empty name and a bad port give two.
        if (string.IsNullOrEmpty(this.WebName))
        {
            warning.Add("[#VM_EditSite1]");
        }
        else if (this.WebName.Length > 50)
        {
            warning.Add("[#VM_EditSite2]");
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(this.WebName, @"[^a-zA-Z0-9_]+"))
        {
            // Reached when the name contains any character other than ASCII letters, digits or
            // underscore, e.g. "my-site" fails on the hyphen.
            warning.Add("[#VM_EditSite3]");
        }
        // 檢查是否已經存在
        else if (this.WebName != website.WebName && service.CheckWebSiteWebName(this.WebName))
        {
            // The duplicate lookup runs only when the name differs from the stored one, so keeping
            // the current name is not treated as a clash with itself.
            warning.Add("[#VM_EditSite4]");
        }

        // 檢查網站目錄
        if (string.IsNullOrEmpty(this.WebPath))
        {
            warning.Add("[#VM_EditSite5]");
        }
        else if (this.WebPath.Length > 300)
        {
            warning.Add("[#VM_EditSite6]");
        }
        else if (!System.IO.Directory.Exists(this.WebPath))
        {
            // Existence is checked in the file system of the process that runs this code.
            warning.Add("[#VM_EditSite7]");
        }
        // 檢查是否已經存在
        else if (this.WebPath != website.WebPath && service.CheckWebSiteWebPath(this.WebPath))
        {
            warning.Add("[#VM_EditSite8]");
        }

        // 檢查主機名稱
        if (string.IsNullOrEmpty(this.HostName))
        {
            warning.Add("[#VM_EditSite9]");
        }
        else
        {
            var datatype = Uri.CheckHostName(this.HostName);
            // The literal "*" is accepted alongside DNS names and IPv4 addresses. IPv6 literals
            // such as "::1" fail and add a warning.
            if (this.HostName != "*" && datatype != UriHostNameType.Dns && datatype != UriHostNameType.IPv4)
            {
                warning.Add("[#VM_EditSite10]");
            }
        }

        // 檢查連接埠號碼
        if (string.IsNullOrEmpty(this.Port))
        {
            warning.Add("[#VM_EditSite11]");
        }
        else
        {
            int portnumber;
            if (!int.TryParse(this.Port, out portnumber))
            {
                warning.Add("[#VM_EditSite12]");
            }
            else if (portnumber < 0 || portnumber > EndpointUtility.MaxPort)
            {
                // The accepted range is 0 to EndpointUtility.MaxPort inclusive; text such as "abc"
                // fails earlier, at TryParse.
                warning.Add("[#VM_EditSite13]");
            }
        }

        // When there is any warning, nothing is written; the service client is closed before
        // returning.
        if (warning.Count > 0)
        {
            this.Send<WarningSummary>((a) =>
            {
                a.ShowWarning(this, warning);
            });
            service.Close();
            return;
        }

        // 更新網站
        website.WebName = this.WebName;
        // The path is normalized to a single trailing separator in the same way as SelectWebPath,
        // and int.Parse cannot fail here because the port already passed TryParse.
        website.WebPath = this.WebPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        website.WebType = this.WebType;
        website.HostName = this.HostName;
        website.Port = int.Parse(this.Port);
        website.IsAutoSwitch = this.IsAutoSwitch;
        website.DefaultFile = this.DefaultFile;
        service.UpdateWebSite(website.WebID, website.WebName, website.WebPath, website.WebType, website.HostName, website.Port, website.IsAutoSwitch, website.DefaultFile);
        service.Close();

        // 更新伺服器列表
        this.Send<ServerList>((a) =>
        {
            // After the write, ServerList is asked to rebind, and then DialogBox is raised to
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
