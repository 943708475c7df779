/*
 * Checks that EndpointUtility.GetFreePort, given a port a loopback listener holds, returns a
 * different port that a new listener can bind.
 */
using System.Net;
using System.Net.Sockets;
using SyleZo.Service.Client;
using Xunit;

namespace SyleZo.Tests.ServiceClient
{
    public class EndpointUtilityTests
    {
        [Fact]
        public void GetFreePortSkipsPortInUse()
        {
            // Port 0 lets the system pick; the listener keeps that port busy until finally.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int used = ((IPEndPoint)listener.LocalEndpoint).Port;
                int free = EndpointUtility.GetFreePort(used);
                Assert.NotEqual(used, free);
                // Starting and stopping a listener on the returned port shows it can really be
                // bound.
                var other = new TcpListener(IPAddress.Loopback, free);
                other.Start();
                other.Stop();
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
