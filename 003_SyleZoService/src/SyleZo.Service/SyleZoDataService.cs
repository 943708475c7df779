/*
 * Reads and writes site records and the single settings row through SyleZoContext.
 * SyleZoManagementService uses GetWebSite, UpdateWebSiteHostSwitch, UpdateWebSiteStartServer and
 * GetSetting from here while it starts and stops hosts. Every method opens its own new context,
 * runs its queries and at most one SaveChanges, and returns, and no state is kept between calls.
 * Lookups by ID go through Find, which yields null when no row matches. The update and delete
 * methods act on that result directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SyleZo.Service.Data;

namespace SyleZo.Service {
    /// <summary>
    /// SyleZo 資料服務。
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class SyleZoDataService : ISyleZoDataService {

        /// <summary>
        /// 取得所有網站列表。
        /// </summary>
        /// <returns>所有網站列表。</returns>
        public IEnumerable<WebSite> GetAllWebSiteList() {
            var context = new SyleZoContext();
            // ToArray runs the query before returning, so the caller gets finished objects rather
            // than a query bound to this context.
            WebSite[] array = context.WebSite.ToArray();
            return array;
        }

        /// <summary>
        /// 取得應該啟動伺服器的網站編號列表。
        /// </summary>
        /// <returns>應該啟動伺服器的網站編號列表。</returns>
        public IEnumerable<int> GetStartServerWebSiteIDList() {

            var context = new SyleZoContext();
            // Only sites whose StartServer flag is set are kept, and projecting to WebID reads
            // just the keys. StartServer in the management service sets the flag, and StopServer
            // clears it.
            int[] array = context.WebSite.Where(a => a.StartServer).Select(a => a.WebID).ToArray();
            return array;
        }

        /// <summary>
        /// 取得指定網站編號的網站資料。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <returns>網站資料。</returns>
        public WebSite GetWebSite(int webID) {
            var context = new SyleZoContext();
            // Find returns null when no site has this ID. In the management service's StartServer,
            // the following property read then throws into its catch and gives Fail.
            WebSite webSite = context.WebSite.Find(webID);
            return webSite;
        }

        /// <summary>
        /// 取得指定網站名稱的網站資料。
        /// </summary>
        /// <param name="webName">網站名稱。</param>
        /// <returns>網站資料。</returns>
        public WebSite GetWebSiteByName(string webName) {
            var context = new SyleZoContext();
            // Single throws when no site, or more than one site, has this name. A caller therefore
            // needs exactly one match, which CheckWebSiteWebName can confirm beforehand.
            WebSite webSite = context.WebSite.Where(a => a.WebName == webName).Single();
            return webSite;

        }

        /// <summary>
        /// 判斷資料庫是否存在指定的網站編號。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <returns>如果網站編號存在則回傳 true，反之回傳 false。</returns>
        public bool CheckWebSiteWebID(int webID) {
            var context = new SyleZoContext();
            // Any becomes an existence test in the query, so no row is loaded.
            bool has = context.WebSite.Where(a => a.WebID == webID).Any();
            return has;
        }

        /// <summary>
        /// 判斷資料庫是否存在指定的網站名稱。
        /// </summary>
        /// <param name="webName">網站名稱。</param>
        /// <returns>如果網站名稱存在則回傳 true，反之回傳 false。</returns>
        public bool CheckWebSiteWebName(string webName) {
            var context = new SyleZoContext();
            bool has = context.WebSite.Where(a => a.WebName == webName).Any();
            return has;
        }

        /// <summary>
        /// 判斷資料庫是否存在指定的網站路徑。
        /// </summary>
        /// <param name="webPath">網站路徑。</param>
        /// <returns>如果網站路徑存在則回傳 true，反之回傳 false。</returns>
        public bool CheckWebSiteWebPath(string webPath) {
            var context = new SyleZoContext();
            // The paths are compared as whole strings, so two paths that differ only by a trailing
            // separator count as different.
            bool has = context.WebSite.Where(a => a.WebPath == webPath).Any();
            return has;
        }

        /// <summary>
        /// 新增網站。
        /// </summary>
        /// <param name="webName">網站名稱。</param>
        /// <param name="webPath">網站路徑。</param>
        /// <param name="webType">網站類型。</param>
        public void InsertWebSite(string webName, string webPath, string webType) {
            var context = new SyleZoContext();
            WebSite webSite = new WebSite();
            // Union with {0} gives an empty table the ID 1, and otherwise gives the largest ID
            // plus one. For example, IDs {3, 7} become {3, 7, 0}, whose maximum is 7, so the new
            // ID is 8. Deleted IDs below the maximum are not reused.
            webSite.WebID = context.WebSite.Select(a => a.WebID).Union(new int[] { 0 }).Max() + 1;
            webSite.WebName = webName;
            webSite.WebPath = webPath;
            webSite.WebType = webType;
            // New sites start with the wildcard host, port 80, automatic port switching on, and
            // the server marked not to start. UpdateWebSite and the management service change
            // these values later.
            webSite.HostName = "*";
            webSite.Port = 80;
            webSite.IsAutoSwitch = true;
            webSite.StartServer = false;
            context.WebSite.Add(webSite);
            context.SaveChanges();
        }

        /// <summary>
        /// 更新網站。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <param name="webName">網站名稱。</param>
        /// <param name="webPath">網站路徑。</param>
        /// <param name="webType">網站類型。</param>
        /// <param name="hostName">主機名稱。</param>
        /// <param name="port">埠號。</param>
        /// <param name="isAutoSwitch">是否自動切換。</param>
        /// <param name="defaultFile">預設檔案。</param>
        public void UpdateWebSite(int webID, string webName, string webPath, string webType, string hostName, int port, bool isAutoSwitch, string defaultFile) {
            var context = new SyleZoContext();
            // Find tracks the loaded row, so SaveChanges writes only the columns whose values
            // changed. StartServer is not touched here.
            WebSite webSite = context.WebSite.Find(webID);
            webSite.WebName = webName;
            webSite.WebPath = webPath;
            webSite.WebType = webType;
            webSite.HostName = hostName;
            webSite.Port = port;
            webSite.IsAutoSwitch = isAutoSwitch;
            webSite.DefaultFile = defaultFile;
            context.SaveChanges();
        }

        /// <summary>
        /// 更新網站主機開關
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <param name="hostName">主機名稱。</param>
        /// <param name="port">埠號。</param>
        public void UpdateWebSiteHostSwitch(int webID, string hostName, int port) {
            var context = new SyleZoContext();
            // Only host and port change here. StartServer calls this after automatic switching
            // picks a new port.
            WebSite webSite = context.WebSite.Find(webID);
            webSite.HostName = hostName;
            webSite.Port = port;
            context.SaveChanges();
        }

        /// <summary>
        /// 更新網站啟動伺服器
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <param name="startServer">是否啟動伺服器。</param>
        public void UpdateWebSiteStartServer(int webID, bool startServer) {
            var context = new SyleZoContext();
            WebSite webSite = context.WebSite.Find(webID);
            // This flag is the one GetStartServerWebSiteIDList filters on.
            webSite.StartServer = startServer;
            context.SaveChanges();
        }

        /// <summary>
        /// 刪除網站。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        public void DeleteWebSite(int webID) {
            var context = new SyleZoContext();
            WebSite webSite = context.WebSite.Find(webID);
            // Remove needs the tracked entity, hence the Find first. The row is deleted when
            // SaveChanges runs.
            context.WebSite.Remove(webSite);
            context.SaveChanges();
        }

        /// <summary>
        /// 取得網站設定。
        /// </summary>
        /// <remarks>
        /// 若無則新建網站設定。
        /// </remarks>
        /// <returns>網站設定。</returns>
        public Setting GetSetting() {
            var context = new SyleZoContext();
            // Settings live in one row with SettingID 1. The first call creates it with defaults,
            // including a fresh ClientGUID that later calls keep.
            bool has = context.Setting.Where(a => a.SettingID == 1).Any();
            if (!has) {
                Setting setting = new Setting();
                setting.SettingID = 1;
                setting.ShowDirectoryPage = true;
                setting.UseServer = true;
                setting.ClientGUID = Guid.NewGuid();
                setting.ServerHostName = "www.relay-host.example";
                setting.ServerPort = 6148;
                context.Setting.Add(setting);
                context.SaveChanges();
            }

            // Find returns the entity tracked after Add, or loads the existing row, so both
            // branches return the same row.
            Setting result = context.Setting.Find(1);
            return result;
        }

        /// <summary>
        /// 更新網站設定。
        /// </summary>
        /// <param name="showDirectoryPage">是否顯示目錄頁。</param>
        /// <param name="useServer">是否使用伺服器。</param>
        /// <param name="clientGUID">用戶端唯一識別碼。</param>
        /// <param name="serverHostName">伺服器主機名稱。</param>
        /// <param name="serverPort">伺服器埠號。</param>
        public void UpdateSetting(bool showDirectoryPage, bool useServer, Guid clientGUID, string serverHostName, int serverPort) {

            var context = new SyleZoContext();
            // No default row is created here. If GetSetting has never run, Find returns null and
            // the first assignment throws.
            Setting setting = context.Setting.Find(1);
            setting.ShowDirectoryPage = showDirectoryPage;
            setting.UseServer = useServer;
            setting.ClientGUID = clientGUID;
            setting.ServerHostName = serverHostName;
            setting.ServerPort = serverPort;
            context.SaveChanges();
        }


    }


}
