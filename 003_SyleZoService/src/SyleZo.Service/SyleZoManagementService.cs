/*
 * Starts and stops one SyleZo.WebHost.exe process per site and talks to each over a local named
 * pipe whose address is built from the site's ID. Site and setting data come from the
 * SyleZoDataService passed in. StartServer and StopServer write the site's StartServer flag back
 * through it, and StartServer also writes host and port when automatic switching picks a new port.
 * _workDictionary maps site IDs to the processes this instance launched. An entry is added only
 * after the host reports a successful start, and StopServer and StopAllServer find hosts to close
 * only through it.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Collections.Generic;
using SyleZo.Service.Client.HostService;
using SyleZo.Service.Client;
using System.Threading;
using System.IO;

namespace SyleZo.Service {
    /// <summary>
    /// SyleZo 管理服務。
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class SyleZoManagementService : ISyleZoManagementService {

        /// <summary>
        /// 代表資料存取容器的欄位。
        /// </summary>
        /// <remarks>注意！在這裡不可以改寫屬性簽章，如果改成屬性簽章會找不到原因出現「使用裝載於 (節點標記) 元素上的 'SyleZoManagementService' 物件的發行者建構函式。」錯誤，因為 WCF 的 ServiceHost 物件找不到實作屬性的簽章，故只能用欄位。</remarks>
        private SyleZoDataService _context;

        /// <summary>
        /// 代表網站編號與網站主機處理程序對應表的欄位。
        /// </summary>
        private Dictionary<int, Process> _workDictionary;

        /// <summary>
        /// 初始化 SyleZo 管理服務 <see cref="SyleZoManagementService" /> 類別之新執行個體。
        /// </summary>
        /// <param name="context">代表資料存取容器的欄位。</param>
        public SyleZoManagementService(SyleZoDataService context) {
            _context = context;
            _workDictionary = new Dictionary<int, Process>();
        }

        /// <summary>
        /// 啟動伺服器。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        /// <returns>回傳啟動的結果狀態。</returns>
        public StartServerResultType StartServer(int webID) {

            // A recorded, still-running host means the site is already up, so nothing is launched.
            // An entry whose process has exited falls through and is overwritten once a new start
            // succeeds.
            if (_workDictionary.ContainsKey(webID) && !_workDictionary[webID].HasExited) {
                // 如果已經存在於紀錄表，則回應啟動成功。
                return StartServerResultType.Success;
            }

            Process process = null;
            SyleZoHostServiceClient client = null;
            try {
                // If no site has this ID, this returns null, and reading WebPath throws into the
                // catch, which gives Fail.
                var webSite = _context.GetWebSite(webID);

                if (!Directory.Exists(webSite.WebPath)) {
                    // 如果物理路徑不存在，則回應路徑不存在。
                    return StartServerResultType.PathNotExist;
                }

                process = new Process();
                // The host program sits in the service's base directory, and the site ID is its
                // only argument.
                process.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyleZo.WebHost.exe");
                process.StartInfo.Arguments = webID.ToString();
                process.StartInfo.UseShellExecute = false;
                process.Start();

                // The one-second pause gives the new process time before the first connection
                // attempt.
                Thread.Sleep(1000);
                var networkNamedPipeBinding = new NetNamedPipeBinding();
                networkNamedPipeBinding.OpenTimeout = new TimeSpan(0, 0, 5);
                // The pipe address must match the one the host opens for this webID. OpenTimeout
                // limits each single Open call to 5 seconds.
                client = new SyleZoHostServiceClient(networkNamedPipeBinding, new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID.ToString() + "/SyleZoHostService"));
                // 等待建立通訊連線 (主機結束或 30 秒後放棄)。
                var openDeadline = DateTime.Now.AddSeconds(30);
                // The loop tries until the channel opens, the host exits, or 30 seconds pass,
                // waiting a second between tries. If it ends without an open channel, the call
                // that follows may throw, and the catch turns that into Fail.
                while (client.State != CommunicationState.Opened && !process.HasExited && DateTime.Now < openDeadline) {
                    // 如果連線狀態不是「建立中」，則以透過通訊頻道「開啟」的方式開啟連線狀態。
                    if (client.State != CommunicationState.Opening)
                        try {
                            client.Open();
                        }
                        catch {
                            // 如果上述操作失敗，則透過通訊頻道「放棄」的方式開啟連線狀態。
                            client.Abort();

                            // A client whose Open failed cannot be opened again, so it is aborted
                            // and replaced with a new client for the same address.
                            client = new SyleZoHostServiceClient(networkNamedPipeBinding, new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID.ToString() + "/SyleZoHostService"));
                        }

                    Thread.Sleep(1000);
                }



                // 啟動網站伺服器。
                bool startResult = client.StartWebSite();

                // 判斷啟動網站伺服器是否成功。
                if (startResult == false) {
                    // 如果啟動網站伺服器不成功，則判斷是否選擇自動切換埠號。
                    if (webSite.IsAutoSwitch) {
                        // 如果有選自動切換埠號，則設定主機名稱為萬用字元，以及尋找可用的埠號。
                        webSite.HostName = "*";
                        // GetFreePort searches from the current port, and the wildcard host and
                        // the chosen port are saved to the record before the retry.
                        webSite.Port = EndpointUtility.GetFreePort(webSite.Port);
                        _context.UpdateWebSiteHostSwitch(webSite.WebID, webSite.HostName, webSite.Port);

                        // 再啟動網站伺服器。
                        startResult = client.StartWebSite();

                        // A second failure is final, because no further ports are tried.
                        if (!startResult) {
                            // 如果啟動網站伺服器不成功，則回報啟動網站伺服器失敗。
                            return StartServerResultType.Fail;
                        }
                    }
                    else {
                        // 如果沒選自動切換埠號，則回報啟動網站伺服器失敗。
                        return StartServerResultType.Fail;
                    }
                }

                // Recording the process here is what keeps the finally block from killing it.
                // Every earlier return leaves the process unrecorded.
                _workDictionary[webID] = process;

                // Setting the flag puts this site in GetStartServerWebSiteIDList, and the database
                // write is skipped when the flag is already set.
                if (!webSite.StartServer) {
                    webSite.StartServer = true;
                    _context.UpdateWebSiteStartServer(webSite.WebID, webSite.StartServer);
                }

                var setting = _context.GetSetting();
                if (setting.UseServer) {
                    // With UseServer on, a false answer from IsSyleZoListening gives SuccessLocal,
                    // meaning the site started. With UseServer off, this check is never made.
                    if (client.IsSyleZoListening()) {
                        return StartServerResultType.Success;
                    }
                    else {
                        return StartServerResultType.SuccessLocal;
                    }
                }
                else {
                    return StartServerResultType.Success;
                }

            }
            catch {
                // Any exception, whether from the lookup, the launch or a pipe call, becomes Fail.
                // The finally block still runs afterwards.
                return StartServerResultType.Fail;
            }
            finally {
                if (client != null) {
                    // Abort drops the channel without a graceful close, which works whatever state
                    // the channel is in. A recorded host keeps running after this.
                    client.Abort();
                }
                // 未記錄的主機 (啟動失敗) 不留下執行。
                if (process != null && !_workDictionary.ContainsValue(process) && !process.HasExited) {
                    // A host that was launched but not recorded is killed and waited for, so a
                    // failed start leaves no process behind.
                    process.Kill();
                    process.WaitForExit();
                }
            }

        }

        /// <summary>
        /// 停止伺服器。
        /// </summary>
        /// <param name="webID">網站編號。</param>
        public void StopServer(int webID) {

            // Only hosts this instance recorded can be stopped, so an unknown webID does nothing.
            if (_workDictionary.ContainsKey(webID)) {
                var process = _workDictionary[webID];
                if (!process.HasExited) {
                    SyleZoHostServiceClient client = new SyleZoHostServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID.ToString() + "/SyleZoHostService"));
                    // CloseWebSite asks the host to shut down. The loop below then polls every 100
                    // ms, with no time limit, until the process exits.
                    client.CloseWebSite();
                    client.Close();

                    while (!process.HasExited) {
                        Thread.Sleep(100);
                    }

                    _workDictionary.Remove(webID);

                    var webSite = _context.GetWebSite(webID);
                    // Clearing the flag keeps this site out of GetStartServerWebSiteIDList. A host
                    // that exited on its own, handled in the else branch, leaves the flag as
                    // stored.
                    if (webSite.StartServer) {
                        webSite.StartServer = false;
                        _context.UpdateWebSiteStartServer(webSite.WebID, webSite.StartServer);
                    }

                }
                else {
                    // 主機已自行結束。
                    _workDictionary.Remove(webID);
                }
            }

        }

        /// <summary>
        /// 停止所有伺服器。
        /// </summary>
        internal void StopAllServer() {

            // Each recorded host is shut down the same way as in StopServer, but the sites'
            // StartServer flags stay as stored.
            foreach (var webID in _workDictionary.Keys) {
                var process = _workDictionary[webID];
                if (!process.HasExited) {
                    SyleZoHostServiceClient client = new SyleZoHostServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID.ToString() + "/SyleZoHostService"));
                    client.CloseWebSite();
                    client.Close();

                    while (!process.HasExited) {
                        Thread.Sleep(100);
                    }

                }
            }

            // Entries are removed only after the loop, because changing the dictionary while its
            // keys are being enumerated would throw.
            _workDictionary.Clear();
        }





    }


}
