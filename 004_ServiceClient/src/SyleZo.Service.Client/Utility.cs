using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;

namespace SyleZo.Service.Client
{
    public static class EndpointUtility
    {
        public const int PrivatePortStart = 49152;
        public const int MaxPort = 65535;

        /// <summary>
        /// Gets the free private port.
        /// </summary>
        /// <returns>Free private port.</returns>
        public static int GetFreePrivatePort()
        {
            return GetFreePort(PrivatePortStart, PrivatePortStart, MaxPort);
        }
        /// <summary>
        /// Gets the free port by specific port.
        /// </summary>
        /// <param name="port">Specific port. Last port when there is no free port.</param>
        /// <returns>Free port.</returns>
        public static int GetFreePort(int port)
        {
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

            IEnumerable<int> usedPort = (from a in connections select a.LocalEndPoint.Port)
                .Union(from a in endPoints select a.Port).Distinct();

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
            return from a in endPoints where a.Port >= PrivatePortStart select a.Port;
        }
    }
}
