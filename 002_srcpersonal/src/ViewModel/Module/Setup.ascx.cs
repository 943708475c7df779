/*
 * Handles a settings dialog whose values come from two stores. The general options come from the
 * named-pipe data service. The language comes from a scripting request whose reply is deserialized
 * as SettingInfo. Page_Load copies both into view-state properties on the first request only. Save
 * validates the GUID, host and port, and on any warning sends the keys to WarningSummary before
 * any service call is made. Otherwise it updates the stored setting, saves the language through a
 * second scripting request and raises a close to DialogBox.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using ThinServer;
using SyleZo.Information;
using SyleZo.Service.Client;
using SyleZo.Service.Client.DataService;

public partial class ViewModel_Module_Setup : Extensions.Web.UI.UserControl
{
    #region Page

    protected void Page_Load(object sender, EventArgs e)
    {
        // 只有第一次要做
        if (!this.IsPostBack)
        {
            var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
            var setting = service.GetSetting();
            service.Close();

            this.ShowDirectoryPage = setting.ShowDirectoryPage;
            this.UseServer = setting.UseServer;
            // The GUID and port are held as text; Save checks them with TryParse before the later
            // Parse calls.
            this.ClientGUID = setting.ClientGUID.ToString();
            this.ServerHostName = setting.ServerHostName;
            this.ServerPort = setting.ServerPort.ToString();

            // The language is not part of the service setting, so it is read through a separate
            // GetSettings request.
            var request = ThinServerUtility.GetObjectForScriptingRequest("GetSettings");
            var settingInfo = InfoUtility.Deserialize<SettingInfo>(request);
            this.Language = settingInfo.Language;
        }
    }

    #endregion

    [ViewStateProperty]
    public bool ShowDirectoryPage { get; set; }

    [ViewStateProperty]
    public bool UseServer { get; set; }

    [ViewStateProperty]
    public string ClientGUID { get; set; }

    [ViewStateProperty]
    public string ServerHostName { get; set; }

    [ViewStateProperty]
    public string ServerPort { get; set; }

    [ViewStateProperty]
    public string Language { get; set; }

    public IEnumerable<LanguageFileInfo> GetLanguageList()
    {
        try
        {
            var request = ThinServerUtility.GetObjectForScriptingRequest("GetLanguageList");
            return InfoUtility.Deserialize<List<LanguageFileInfo>>(request);
        }
        catch
        {
            // Any failure in the request or in deserialization yields null instead of a list, so
            // callers must handle null.
            return null;
        }
    }

    public void Save()
    {
        #region - 檢查 -
        var warning = new List<string>();

        // 檢查 Client GUID
        if (string.IsNullOrEmpty(this.ClientGUID))
        {
            warning.Add("[#VM_Setup1]");
        }
        else
        {
            Guid guid;
            if (!Guid.TryParse(this.ClientGUID, out guid))
            {
                warning.Add("[#VM_Setup2]");
            }
        }

        // 檢查 Server Host
        if (string.IsNullOrEmpty(this.ServerHostName))
        {
            warning.Add("[#VM_Setup3]");
        }
        else
        {
            var datatype = Uri.CheckHostName(this.ServerHostName);
            // Unlike the site dialogs, "*" is rejected here; only DNS names and IPv4 addresses
            // pass.
            if (datatype != UriHostNameType.Dns && datatype != UriHostNameType.IPv4)
            {
                warning.Add("[#VM_Setup4]");
            }
        }

        // 檢查連接埠號碼
        if (string.IsNullOrEmpty(this.ServerPort))
        {
            warning.Add("[#VM_Setup5]");
        }
        else
        {
            int portnumber;
            if (!int.TryParse(this.ServerPort, out portnumber))
            {
                warning.Add("[#VM_Setup6]");
            }
            else if (portnumber < 0 || portnumber > EndpointUtility.MaxPort)
            {
                // The accepted range is 0 to EndpointUtility.MaxPort inclusive.
                warning.Add("[#VM_Setup7]");
            }
        }

        // This return happens before any service client is created, so there is nothing to close.
        if (warning.Count > 0)
        {
            this.Send<WarningSummary>((a) =>
            {
                a.ShowWarning(this, warning);
            });
            return;
        }
        #endregion

        var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        // The current setting is read first, and its fields are overwritten and then passed
        // individually to UpdateSetting.
        var setting = service.GetSetting();
        setting.ShowDirectoryPage = this.ShowDirectoryPage;
        setting.UseServer = this.UseServer;
        // Guid.Parse and int.Parse cannot fail here because the same strings already passed
        // TryParse above.
        setting.ClientGUID = Guid.Parse(this.ClientGUID);
        setting.ServerHostName = this.ServerHostName;
        setting.ServerPort = int.Parse(this.ServerPort);
        service.UpdateSetting(setting.ShowDirectoryPage, setting.UseServer, setting.ClientGUID, setting.ServerHostName, setting.ServerPort);
        service.Close();

        var settingInfo = new SettingInfo();
        settingInfo.Language = this.Language;
        // The language is saved by embedding the serialized SettingInfo in a SaveSettings request;
        // the reply is ignored.
        ThinServerUtility.GetObjectForScriptingRequest(string.Format("SaveSettings?info={0}", InfoUtility.Serialize<SettingInfo>(settingInfo)));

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
