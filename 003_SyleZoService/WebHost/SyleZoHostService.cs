/*
 * Hosts one website, chosen by the number passed to the constructor, as a single WCF instance that
 * accepts concurrent calls. StartWebSite reads the site and the settings from the data service
 * over a named pipe, creates an ASP.NET or HTML ThinServer site, starts it, and may add a relay
 * listener. StopWebSite disposes the site. A lock on the instance serialises start and stop, while
 * the query methods copy _site and _relay into locals without locking. CloseWebSite stops the site
 * and signals Closed, which the hosting Program waits on before closing.
 */
using System;
using System.ServiceModel;
using System.Threading;
using SyleZo.Service.Client.DataService;
using SyleZo.Service.Client.HostService;
using ThinServer;
using ThinServer.Net;

namespace SyleZo.WebHost {
    /// <summary>
    /// SyleZo 網站主機服務：以 ThinServer 提供一個網站。
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SyleZoHostService : ISyleZoHostService {

        private readonly int _webID;

        /// <summary>
        /// Null while no site runs; replaced on each successful StartWebSite.
        /// </summary>
        private WebSiteBase _site;

        /// <summary>
        /// Set only when the site accepted the relay listener, and cleared together with _site.
        /// </summary>
        private RelayThinListener _relay;

        /// <summary>
        /// 取得網站關閉的通知。
        /// </summary>
        public ManualResetEvent Closed { get; private set; }

        /// <summary>
        /// 初始化 <see cref="SyleZoHostService" /> 類別之新執行個體。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        public SyleZoHostService(int webID) {
            _webID = webID;
            Closed = new ManualResetEvent(false);
        }

        /// <summary>
        /// 以資料庫目前的網站資料啟動網站伺服器。
        /// </summary>
        /// <returns>無法使用埠號時回傳 false。</returns>
        public bool StartWebSite() {
            // The lock is needed because one instance serves every call concurrently.
            lock (this) {
                // Any running site is disposed first, so calling this again restarts the site with
                // fresh data.
                StopWebSite();

                var service = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
                WebSite webSite = service.GetWebSite(_webID);
                Setting setting = service.GetSetting();
                service.Close();

                // WebType "1" 為 ASP.NET 網站，其餘為 HTML 網站。
                if (webSite.WebType == "1") {
                    _site = ThinServerUtility.CreateServices<AspxWebSite>(webSite.WebPath, webSite.HostName, webSite.Port);
                }
                else {
                    _site = ThinServerUtility.CreateServices<HtmlWebSite>(webSite.WebPath, webSite.HostName, webSite.Port);
                }
                if (!string.IsNullOrEmpty(webSite.DefaultFile)) {
                    _site.DefaultFile = webSite.DefaultFile;
                }
                _site.ShowDirectoryPage = setting.ShowDirectoryPage;

                // On failure the site is disposed and _site cleared, so the URL and path queries
                // then return null.
                if (!_site.Start()) {
                    _site.Dispose();
                    _site = null;
                    return false;
                }

                // 透過 SyleZo 伺服器發佈網站；無法連線時只在本機提供。
                if (setting.UseServer) {
                    var relay = new RelayThinListener { Url = string.Format("tcp://{0}:{1}/{2}/{3}/", setting.ServerHostName, setting.ServerPort, setting.ClientGUID, _webID) };
                    // If the site rejects the relay, _relay stays null, but the site keeps running
                    // and true is still returned.
                    if (_site.AddListener(relay)) {
                        _relay = relay;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 停止網站伺服器。
        /// </summary>
        public void StopWebSite() {
            lock (this) {
                if (_site != null) {
                    _site.Dispose();
                    _site = null;
                    _relay = null;
                }
            }
        }

        /// <summary>
        /// 是否透過 SyleZo 伺服器發佈中。
        /// </summary>
        public bool IsSyleZoListening() {
            // Copied to a local so a concurrent StopWebSite cannot null the field between the
            // check and the call.
            var relay = _relay;
            return relay != null && relay.IsListening;
        }

        /// <summary>
        /// 取得網站首頁網址。
        /// </summary>
        public string GetServerHomePageUrl() {
            var site = _site;
            // 萬用字元主機以 localhost 開啟。
            return site == null ? null : site.Url.Replace("://*:", "://localhost:");
        }

        /// <summary>
        /// 取得網站檔案位置。
        /// </summary>
        public string GetServerFilePath() {
            var site = _site;
            return site == null ? null : site.PhysicalDir;
        }

        /// <summary>
        /// 停止網站伺服器並結束網站主機。
        /// </summary>
        public void CloseWebSite() {
            // The site is stopped before Set, so it is disposed before the waiting host closes.
            StopWebSite();
            Closed.Set();
        }
    }
}
