/*
 * Runs the SyleZo service process. It hosts a data service and a management service over named
 * pipes, then starts each website the data service lists as running. It then blocks until SIGINT
 * or SIGTERM arrives. The management host uses SingleInstanceBehavior, so pipe calls reach the
 * same management object that Main uses to start and stop the sites.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Mono.Unix;
using Mono.Unix.Native;
using SyleZo.Service.Client;

namespace SyleZo.Service {
    /// <summary>
    /// SyleZo 服務程式。
    /// </summary>
    internal static class Program {

        /// <summary>
        /// 開啟資料服務與管理服務，啟動上次執行中的網站，結束時停止所有網站。
        /// </summary>
        private static void Main() {
            var management = new SyleZoManagementService(new SyleZoDataService());

            ServiceHost dataHost = OpenHost(new ServiceHost(typeof(SyleZoDataService)), typeof(ISyleZoDataService), "net.pipe://localhost/SyleZo/SyleZoDataService");
            var managementHost = new ServiceHost(typeof(SyleZoManagementService));
            // The behaviour must be added before the host opens, so that every pipe call is served
            // by this management object rather than one the host creates.
            managementHost.Description.Behaviors.Add(new SingleInstanceBehavior(management));
            OpenHost(managementHost, typeof(ISyleZoManagementService), "net.pipe://localhost/SyleZo/SyleZoManagementService");

            // Each listed site ID is started through the shared management object, and its result
            // is printed.
            foreach (int webID in new SyleZoDataService().GetStartServerWebSiteIDList()) {
                Console.WriteLine("WebSite {0}: {1}", webID, management.StartServer(webID));
            }

            Console.WriteLine("SyleZo.Service started on {0}", dataHost.Description.Endpoints[0].Address);
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });

            // Sites are stopped first, then the hosts close in the reverse of their opening order.
            management.StopAllServer();
            managementHost.Close();
            dataHost.Close();
            // Mono at times waits forever on an idle thread pool worker once Main returns.
            Environment.Exit(0);
        }

        /// <summary>
        /// 在程式碼指定的位址（經 <see cref="EndpointUtility" /> 對應）開啟服務主機。
        /// </summary>
        private static ServiceHost OpenHost(ServiceHost host, Type contractType, string address) {
            // The address goes through EndpointUtility.GetEndpoint, and the host listens on the
            // address returned, not necessarily the one passed in.
            ServiceEndpoint endpoint = EndpointUtility.GetEndpoint(contractType, new NetNamedPipeBinding(), new EndpointAddress(address));
            host.AddServiceEndpoint(contractType, endpoint.Binding, endpoint.Address.Uri);
            host.Open();
            return host;
        }


    }


}
