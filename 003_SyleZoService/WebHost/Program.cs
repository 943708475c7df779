using System;
using System.ServiceModel;
using Mono.Unix.Native;
using SyleZo.Service.Client;
using SyleZo.Service.Client.HostService;

namespace SyleZo.WebHost {
    /// <summary>
    /// SyleZo 網站主機：由 SyleZoManagementService.StartServer 以網站編號為參數啟動。
    /// </summary>
    public static class Program {

        public static void Main(string[] args) {
            int webID = int.Parse(args[0]);
            var service = new SyleZoHostService(webID);
            // Ctrl+C reaches the whole process group: the manager closes this host through CloseWebSite.
            Stdlib.signal(Signum.SIGINT, Stdlib.SIG_IGN);

            var endpoint = EndpointUtility.GetEndpoint(typeof(ISyleZoHostService), new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID.ToString() + "/SyleZoHostService"));
            using (var host = new ServiceHost(service)) {
                host.AddServiceEndpoint(typeof(ISyleZoHostService), endpoint.Binding, endpoint.Address.Uri);
                host.Open();

                // 等待 CloseWebSite。
                service.Closed.WaitOne();
                host.Close();
            }
            // Mono at times waits forever on an idle thread pool worker once Main returns.
            Environment.Exit(0);
        }
    }
}
