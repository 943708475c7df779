/*
 * Exercises the relay path at two levels: TcpConnection splitting messages into packets and
 * gathering them on the other end, and a RelayServer that forwards browser requests to an
 * HtmlWebSite registered through a RelayThinListener. Each test instance gets its own temporary
 * folder holding a language file and a page with a [#Hello] marker. Dispose removes that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SyleZo.Service.Client;
using ThinServer;
using ThinServer.Net;
using Xunit;

namespace SyleZo.Tests.Relay
{
    public class RelayTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RelayTests" + Guid.NewGuid().ToString("N"));

        public RelayTests()
        {
            Directory.CreateDirectory(this._dir);
            // The Hello key under [global] is what turns "[#Hello] relay" into "Bonjour relay" in
            // the page fetched through the relay.
            File.WriteAllText(Path.Combine(this._dir, "lang.ini"), "[global]\nHello = Bonjour\n");
            File.WriteAllText(Path.Combine(this._dir, "index.html"), "<h1>[#Hello] relay</h1>");
        }

        public void Dispose()
        {
            Directory.Delete(this._dir, true);
        }

        [Fact]
        public void MessagesAreSplitIntoPacketsAndGatheredAgain()
        {
            // Port 0 lets the system pick a free port. The listener only pairs one connected
            // TcpClient per end, so it is stopped once the connection is accepted.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var sender = new TcpConnection(new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            var receiver = new TcpConnection(listener.AcceptTcpClient());
            listener.Stop();

            var received = new TcpConnectionEventArgs[2];
            var done = new CountdownEvent(2);
            // Identify values 5 and 6 map to slots 0 and 1, so each message lands in its own slot
            // whatever order the two arrive in. The countdown releases the wait once both have
            // come in.
            receiver.Received += (s, e) => { received[e.Identify - 5] = e; done.Signal(); };
            // Receive runs on a background thread so that a receiver which never returns cannot
            // keep the test process alive.
            new Thread(receiver.Receive) { IsBackground = true }.Start();

            byte[] message = Enumerable.Range(0, 2500).Select(a => (byte)a).ToArray();   // 3 packets of 1014 bytes at most
            sender.Send(new TcpConnectionEventArgs { Identify = 5, Data = message });
            sender.Send(new TcpConnectionEventArgs { Identify = 6, Data = new byte[0] });   // one empty packet

            // The five-second bound turns a lost packet into a failed assert instead of a hang.
            Assert.True(done.Wait(5000));
            Assert.Equal(message, received[0].Data);
            Assert.Empty(received[1].Data);
            sender.Dispose();
            receiver.Dispose();
        }

        [Fact]
        public void SiteAnswersThroughTheRelayWhileConnected()
        {
            // Both relay ports are 0 and are read back through ClientPort and BrowserPort. The
            // site's local port comes from GetFreePort, which EndpointUtilityTests shows skips a
            // port already in use.
            using (var relay = new global::SyleZo.RelayServer.RelayServer(0, 0))
            using (var site = ThinServerUtility.CreateServices<HtmlWebSite>(this._dir, "127.0.0.1", EndpointUtility.GetFreePort(relay.BrowserPort)))
            {
                site.LanguageFile = Path.Combine(this._dir, "lang.ini");
                Assert.True(site.Start());
                // A fresh GUID plus "/7" gives a prefix no other run shares. The same prefix goes
                // into the listener's tcp URL and the browser's http URL.
                string prefix = Guid.NewGuid() + "/7";
                var listener = new RelayThinListener { Url = "tcp://127.0.0.1:" + relay.ClientPort + "/" + prefix + "/" };
                Assert.True(site.AddListener(listener));
                Assert.True(listener.IsListening);

                string url = "http://127.0.0.1:" + relay.BrowserPort + "/" + prefix + "/";
                string page = null;
                // Up to 50 tries 100 ms apart, about five seconds. Only a 404 is retried. A
                // failure with no response, or with any other status, escapes the filter and fails
                // the test.
                for (int i = 0; page == null && i < 50; i++)
                {
                    try
                    {
                        page = new WebClient().DownloadString(url);
                    }
                    catch (WebException ex) when (((HttpWebResponse)ex.Response)?.StatusCode == HttpStatusCode.NotFound)
                    {
                        Thread.Sleep(100);   // the relay has not read the client's name yet
                    }
                }

                Assert.Equal("<h1>Bonjour relay</h1>", page);

                // a request whose handling fails is answered 500, and the relay goes on
                site.Responding += (s, e) => { if (e.Path == "none.html") throw new InvalidOperationException("responding"); };
                // WebClient raises the 500 status as a WebException whose Response carries the
                // code.
                var failed = Assert.Throws<WebException>(() => new WebClient().DownloadString(url + "none.html"));
                Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)failed.Response).StatusCode);
                // The same page served again shows the relay still forwards after the failed
                // request.
                Assert.Equal(page, new WebClient().DownloadString(url));

                // Closing the relay should make the listener stop. The loop polls IsListening for
                // about five seconds at most.
                relay.Dispose();
                for (int i = 0; listener.IsListening && i < 50; i++)
                {
                    Thread.Sleep(100);
                }

                Assert.False(listener.IsListening);

                // a relay that cannot be reached is not added; the site goes on locally
                Assert.False(site.AddListener(new RelayThinListener { Url = listener.Url }));
                Assert.True(site.IsListening);
            }
        }
    }
}
