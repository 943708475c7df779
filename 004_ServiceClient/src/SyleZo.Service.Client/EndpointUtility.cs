using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace SyleZo.Service.Client
{
    public static class EndpointUtility
    {
        /// <summary>
        /// 49152–65535 is the IANA dynamic/private port range.
        /// </summary>
        public const int PrivatePortStart = 49152;
        public const int MaxPort = 65535;

        /// <summary>
        /// Gets the free private port.
        /// </summary>
        /// <returns>Free private port.</returns>
        public static int GetFreePrivatePort()
        {
            // The search starts at 49152 and wraps back to 49152 after 65535.
            return GetFreePort(PrivatePortStart, PrivatePortStart, MaxPort);
        }
        /// <summary>
        /// Gets the free port by specific port.
        /// </summary>
        /// <param name="port">Specific port. Last port when there is no free port.</param>
        /// <returns>Free port.</returns>
        public static int GetFreePort(int port)
        {
            // Here wrapping goes back to 0 rather than to the private range.
            return GetFreePort(port, 0, MaxPort);
        }
        /// <summary>
        /// Gets the free port.
        /// </summary>
        /// <param name="port">Specific port. Last port when there is no free port.</param>
        /// <param name="min">Min range of port.</param>
        /// <param name="max">Max range of port.</param>
        /// <returns>Free port.</returns>
        private static int GetFreePort(int port, int min, int max)
        {
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] connections = ipGlobalProperties.GetActiveTcpConnections();
            IPEndPoint[] endPoints = ipGlobalProperties.GetActiveTcpListeners();

            // Both the local ends of open connections and the active listeners count as used. The
            // snapshot is taken once, so a port can still be taken after it is returned.
            IEnumerable<int> usedPort = (from a in connections select a.LocalEndPoint.Port)
                .Union(from a in endPoints select a.Port).Distinct();

            // Example: with 65535 in use and min 49152, the next candidate is 49152.
            while (usedPort.Contains(port))
            {
                if (port < max)
                {
                    port++;
                }
                else
                {
                    port = min;
                }
            }

            return port;
        }

        public static IEnumerable<int> GetListeningPrivatePorts()
        {
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            IPEndPoint[] endPoints = ipGlobalProperties.GetActiveTcpListeners();
            // Only listeners on 49152 or above are returned.
            return from a in endPoints where a.Port >= PrivatePortStart select a.Port;
        }

        /// <summary>
        /// Gets the endpoint of a contract. Where named pipes are not available (Mono),
        /// net.pipe://localhost/SyleZo/... becomes BasicHttp on http://127.0.0.1:{SyleZoServicePort}/SyleZo/...
        /// and net.pipe://localhost/SyleZoWebHost{id}/... BasicHttp on port + id.
        /// </summary>
        /// <param name="contractType">Service contract.</param>
        /// <param name="binding">Binding the code names.</param>
        /// <param name="address">Address the code names.</param>
        /// <returns>Endpoint to use.</returns>
        public static ServiceEndpoint GetEndpoint(Type contractType, Binding binding, EndpointAddress address)
        {
            Uri uri = address.Uri;
            if (uri.Scheme == "net.pipe" && Type.GetType("Mono.Runtime") != null)
            {
                // Defaults to 47100 when the setting is absent; a non-numeric value throws.
                int port = int.Parse(ConfigurationManager.AppSettings["SyleZoServicePort"] ?? "47100");
                // AbsolutePath starts with '/', so index 1 is the first segment.
                string first = uri.AbsolutePath.Split('/')[1];
                if (first.StartsWith("SyleZoWebHost"))
                {
                    // Example: SyleZoWebHost3 with base 47100 gives port 47103. The suffix must be
                    // digits, or the parse throws.
                    port += int.Parse(first.Substring("SyleZoWebHost".Length));
                }

                var httpBinding = new BasicHttpBinding();
                // Lifts BasicHttpBinding's default 65536-byte receive limit so large replies are
                // not rejected.
                httpBinding.MaxReceivedMessageSize = int.MaxValue;
                // The caller's timeouts carry over to the replacement binding.
                httpBinding.OpenTimeout = binding.OpenTimeout;
                httpBinding.SendTimeout = binding.SendTimeout;
                httpBinding.ReceiveTimeout = binding.ReceiveTimeout;
                httpBinding.CloseTimeout = binding.CloseTimeout;
                binding = httpBinding;
                address = new EndpointAddress(string.Format("http://127.0.0.1:{0}{1}", port, uri.AbsolutePath));
            }

            return new ServiceEndpoint(ContractDescription.GetContract(contractType), binding, address);
        }
    }
}
