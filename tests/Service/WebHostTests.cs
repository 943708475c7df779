/*
 * Drives StartServer and StopServer of the management service against the service process from
 * ServiceProgram and checks the pages served on the sites' ports with WebClient. InsertSite makes
 * a temporary folder with an index.html and a site row bound to a chosen port. A per-site host
 * pipe named after the web ID tells whether a host is running. Each test stops its sites in
 * finally. UseServer is turned off before the local tests, and the relay test turns it back off
 * when it ends.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using SyleZo.Service.Client.DataService;
using SyleZo.Service.Client.HostService;
using SyleZo.Service.Client.ManagementService;
using Xunit;

namespace SyleZo.Tests.Service
{
    /// <summary>
    /// StartServer / StopServer through the real SyleZo.Service.exe and SyleZo.WebHost.exe processes.
    /// </summary>
    [Collection("SyleZo.Service")]
    public class WebHostTests : IClassFixture<ServiceProgram>
    {
        private readonly SyleZoDataServiceClient _data = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        private readonly SyleZoManagementServiceClient _management = new SyleZoManagementServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoManagementService"));

        /// <summary>
        /// The fixture is not kept. Taking it as a parameter is what makes xUnit start the service
        /// process before this class's tests run.
        /// </summary>
        public WebHostTests(ServiceProgram program)
        {
        }

        private int InsertSite(string name, string html, int port)
        {
            string folder = Path.Combine(Path.GetTempPath(), "SyleZoWebHostTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "index.html"), html);
            // InsertWebSite takes no port or switch values, so the row is updated right after with
            // host "*", the given port and auto-switch on.
            _data.InsertWebSite(name, folder, "0");
            int webID = _data.GetWebSiteByName(name).WebID;
            _data.UpdateWebSite(webID, name, folder, "0", "*", port, true, null);
            return webID;
        }

        [Fact]
        public void SitesStartOnTheirPortSwitchWhenBusyAndStop()
        {
            // Both sites get the same port, free a moment ago, so the second start has to move.
            int port = Ports.Free();
            Setting setting = _data.GetSetting();
            // Keeps the GUID and relay host and port but sets UseServer off, so starts are local
            // only.
            _data.UpdateSetting(true, false, setting.ClientGUID, setting.ServerHostName, setting.ServerPort);

            int first = InsertSite("First", "<h1>first</h1>", port);
            int second = InsertSite("Second", "<h1>second</h1>", port);
            try
            {
                Assert.Equal(StartServerResultType.Success, _management.StartServer(first));
                Assert.Equal("<h1>first</h1>", new WebClient().DownloadString("http://127.0.0.1:" + port + "/"));
                Assert.True(_data.GetWebSite(first).StartServer);

                Assert.Equal(StartServerResultType.Success, _management.StartServer(second));
                // Auto-switch is on, so the second start succeeds on another port, which is
                // written back to Second's row.
                int switched = _data.GetWebSite(second).Port;
                Assert.NotEqual(port, switched);
                Assert.Equal("<h1>second</h1>", new WebClient().DownloadString("http://127.0.0.1:" + switched + "/"));

                _management.StopServer(first);
                Assert.False(_data.GetWebSite(first).StartServer);
                // After StopServer the row's flag is cleared and nothing answers on the first
                // port, so the request throws.
                Assert.Throws<WebException>(() => new WebClient().DownloadString("http://127.0.0.1:" + port + "/"));
            }
            finally
            {
                // This runs on every path, so a site already stopped above is stopped again; that
                // is expected not to fail.
                _management.StopServer(first);
                _management.StopServer(second);
            }
        }

        [Fact]
        public void AFailedStartLeavesNoHostAndAHostThatEndedIsStartedAgain()
        {
            int port = Ports.Free();
            Setting setting = _data.GetSetting();
            _data.UpdateSetting(true, false, setting.ClientGUID, setting.ServerHostName, setting.ServerPort);
            int webID = InsertSite("Again", "<h1>again</h1>", port);
            // Auto-switch off: a busy port must now make the start fail instead of moving the
            // site.
            _data.UpdateWebSite(webID, "Again", _data.GetWebSite(webID).WebPath, "0", "*", port, false, null);
            // Each call makes a new client for the host pipe, whose name includes the web ID, so a
            // closed pipe fails only that one call.
            Func<SyleZoHostServiceClient> host = () => new SyleZoHostServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID + "/SyleZoHostService"));

            // Bound on all addresses so the host cannot take the port on any interface.
            var busy = new TcpListener(IPAddress.Any, port);
            busy.Start();
            try
            {
                // the port is taken and may not be switched: the host started for it does not stay
                Assert.Equal(StartServerResultType.Fail, _management.StartServer(webID));
                // After the failed start, nothing answers on the host pipe.
                Assert.ThrowsAny<CommunicationException>(() => host().GetServerFilePath());
                busy.Stop();

                Assert.Equal(StartServerResultType.Success, _management.StartServer(webID));
                // Ends the host through its own pipe rather than through the management service.
                // The loop waits until the pipe stops answering, then pauses one second more
                // before starting again.
                host().CloseWebSite();
                while (Record.Exception(() => host().GetServerFilePath()) == null)
                    Thread.Sleep(100);
                Thread.Sleep(1000);

                // it ended by itself: Start starts it again
                Assert.Equal(StartServerResultType.Success, _management.StartServer(webID));
                Assert.Equal("<h1>again</h1>", new WebClient().DownloadString("http://127.0.0.1:" + port + "/"));
            }
            finally
            {
                // Also frees the port if an assert failed before it was released above.
                busy.Stop();
                _management.StopServer(webID);
            }
        }

        [Fact]
        public void StartAnswersSuccessLocalWhenTheRelayIsNotListening()
        {
            int port = Ports.Free();
            Setting setting = _data.GetSetting();
            // UseServer on, with the relay pointed at a port nothing listens on, so the start
            // falls back to local and reports SuccessLocal.
            _data.UpdateSetting(true, true, setting.ClientGUID, "127.0.0.1", port);

            int webID = InsertSite("Local", "<h1>local</h1>", Ports.Free());
            try
            {
                Assert.Equal(StartServerResultType.SuccessLocal, _management.StartServer(webID));
            }
            finally
            {
                _management.StopServer(webID);
                // Restores UseServer off with the original relay host and port.
                _data.UpdateSetting(true, false, setting.ClientGUID, setting.ServerHostName, setting.ServerPort);
            }
        }
    }
}
