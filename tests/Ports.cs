using System.Net;
using System.Net.Sockets;

namespace SyleZo.Tests
{
    internal static class Ports
    {
        /// <summary>A port nothing listens on now: the one the system gives a new listener.</summary>
        public static int Free()
        {
            // Port 0 lets the system choose. The listener is stopped so the caller can bind the
            // same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
