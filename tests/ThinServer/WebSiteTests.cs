/*
 * Serves a temporary folder through an HtmlWebSite and another through an AspxWebSite on loopback,
 * sharing one language file. It checks translated pages, a directory listing, a 404, a failing
 * request, a busy port and a compiled .aspx page. The constructor lays out the html, html/sub and
 * aspx folders, and Dispose deletes them.
 */
using System;
using System.IO;
using System.Net;
using ThinServer;
using Xunit;

namespace SyleZo.Tests.ThinServer
{
    public class WebSiteTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ThinServerTests" + Guid.NewGuid().ToString("N"));

        public WebSiteTests()
        {
            Directory.CreateDirectory(Path.Combine(this._dir, "html", "sub"));
            Directory.CreateDirectory(Path.Combine(this._dir, "aspx"));
            // Title is only under [Default.aspx], so the HTML index keeps the bare name "Title"
            // while the aspx page shows "Serveurs".
            File.WriteAllText(Path.Combine(this._dir, "lang.ini"), "[global]\nHello = Bonjour\n[Default.aspx]\nTitle = Serveurs\n");
            File.WriteAllText(Path.Combine(this._dir, "html", "index.html"), "<p>[#Hello] [#Title]</p>");
            File.WriteAllText(Path.Combine(this._dir, "html", "sub", "a.txt"), "A");
            File.WriteAllText(Path.Combine(this._dir, "aspx", "Default.aspx"),
                "<%@ Page Language=\"C#\" %><p>[#Title] <%= 6 * 7 %> <%= ThinServer.ThinServerUtility.GetObjectForScriptingRequest(\"Ping\") %></p>");
        }

        public void Dispose()
        {
            Directory.Delete(this._dir, true);
        }

        [Fact]
        public void ServesHtmlAndAspxFoldersTranslated()
        {
            int port = Ports.Free();
            var client = new WebClient();
            using (var html = ThinServerUtility.CreateServices<HtmlWebSite>(Path.Combine(this._dir, "html"), "127.0.0.1", port))
            using (var aspx = ThinServerUtility.CreateServices<AspxWebSite>(Path.Combine(this._dir, "aspx"), "127.0.0.1", Ports.Free()))
            {
                html.LanguageFile = aspx.LanguageFile = Path.Combine(this._dir, "lang.ini");
                html.ShowDirectoryPage = true;
                // The lambda gets the string the page passed and appends the name of the domain it
                // runs in. The assert expects the test's own domain name there.
                aspx.ObjectForScripting = rawUrl => rawUrl + " from " + AppDomain.CurrentDomain.FriendlyName;

                Assert.True(html.Start());
                Assert.Equal("<p>Bonjour Title</p>", client.DownloadString("http://localhost:" + port + "/"));
                // ShowDirectoryPage lets /sub, a folder with no index file, list its files as
                // links.
                Assert.Contains("<a href=\"a.txt\">a.txt</a>", client.DownloadString("http://127.0.0.1:" + port + "/sub"));
                var missing = Assert.Throws<WebException>(() => client.DownloadString("http://127.0.0.1:" + port + "/none.html"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);

                // a request whose handling fails is ended, and the server goes on
                html.Responding += (s, e) => { if (e.Path == "sub/a.txt") throw new InvalidOperationException("responding"); };
                // The handler throws for this path only, so this request fails while / is still
                // served right after.
                Assert.Throws<WebException>(() => client.DownloadString("http://127.0.0.1:" + port + "/sub/a.txt"));
                Assert.Equal("<p>Bonjour Title</p>", client.DownloadString("http://127.0.0.1:" + port + "/"));

                var busy = ThinServerUtility.CreateServices<HtmlWebSite>(Path.Combine(this._dir, "html"), "127.0.0.1", port);
                // A second site on the port the first one holds cannot start, and Start reports
                // false.
                Assert.False(busy.Start());

                Assert.True(aspx.Start());
                // The response carries the translated key, the evaluated 42 and the scripting
                // result together.
                Assert.Equal("<p>Serveurs 42 Ping from " + AppDomain.CurrentDomain.FriendlyName + "</p>", client.DownloadString(aspx.Url));
            }
        }
    }
}
