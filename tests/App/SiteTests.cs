using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using SyleZo.Service.Client.DataService;
using SyleZo.Tests.Service;
using ThinServer;
using Xunit;

namespace SyleZo.Tests.App
{
    /// <summary>
    /// The built UI site (build/site) served by ThinServer on 127.0.0.1, with SyleZo.Service.exe running.
    /// </summary>
    [Collection("SyleZo.Service")]
    public sealed class SiteTests : IClassFixture<ServiceProgram>, IDisposable
    {
        private readonly SyleZoDataServiceClient _data = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        private readonly string _site = Path.Combine(Path.GetTempPath(), "SyleZoSiteTests-" + Guid.NewGuid().ToString("N"));
        private readonly AspxWebSite _web;
        private readonly WebClient _client = new WebClient { Encoding = Encoding.UTF8 };
        private Dictionary<string, string> _fields;

        public SiteTests(ServiceProgram program)
        {
            // A copy of build/site whose web.config names the tests' service port.
            string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "build", "site"));
            foreach (string file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                string target = _site + file.Substring(build.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(file));
            }
            string config = Path.Combine(_site, "web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("\"47100\"", "\"" + ConfigurationManager.AppSettings["SyleZoServicePort"] + "\""));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _web = ThinServerUtility.CreateServices<AspxWebSite>(_site, "127.0.0.1", port);
            _web.LanguageFile = Path.Combine(_site, "Language", "en-US.ini");
            Assert.True(_web.Start());
        }

        public void Dispose()
        {
            _web.Dispose();
            Directory.Delete(_site, true);
        }

        private string Get()
        {
            string html = _client.DownloadString(_web.Url);
            _fields = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
            return html;
        }

        /// <summary>An UpdatePanel postback as the browser sends it; returns the partial response.</summary>
        private string AsyncPostBack(string panel, string target, params string[] values)
        {
            var form = new NameValueCollection { { "ToolkitScriptManager1", panel + "|" + target }, { "__ASYNCPOST", "true" } };
            foreach (var field in _fields.Where(a => a.Key != "__EVENTTARGET"))
            {
                form[field.Key] = field.Value;
            }
            for (int i = 0; i < values.Length; i += 2)
            {
                form[values[i]] = values[i + 1];
            }
            _client.Headers["X-MicrosoftAjax"] = "Delta=true";
            string delta = Encoding.UTF8.GetString(_client.UploadValues(_web.Url + "Default.aspx", form));
            foreach (Match hidden in Regex.Matches(delta, @"\|hiddenField\|([^|]+)\|([^|]*)\|"))
            {
                _fields[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            }
            return delta;
        }

        [Fact]
        public void PageShowsMenuAndSiteListInEnglish()
        {
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _data.InsertWebSite(name, Path.GetTempPath(), "0");

            string html = Get();

            foreach (string menu in new[] { "New site", "Setup", "Version", "Close" })
            {
                Assert.Contains(">" + menu + "</a>", html);
            }
            Assert.Contains(name, html);
            Assert.Contains(">Start</a>", html);
            Assert.DoesNotContain("[#", html);
        }

        [Fact]
        public void NewSiteDialogWarnsThenAddsTheSite()
        {
            const string Module = "DialogBox1$PluralHolder1$PIt_1$DialogForm1$c$c$";
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Get();

            string dialog = AsyncPostBack("smoothmenu", "ToolStripMenu1$LinkButton1", "__EVENTTARGET", "ToolStripMenu1$LinkButton1");
            Assert.Contains("Site name:", dialog);
            Assert.Contains("|panelsToRefreshIDs||smoothmenu,DialogBox1$UpdatePanel1|", dialog);

            string warnings = AsyncPostBack(Module + "UpdatePanel1", Module + "Button2", Module + "Button2", "Save");
            Assert.Contains("Enter the site name.", warnings);
            Assert.Contains("Enter the site folder.", warnings);

            string added = AsyncPostBack(Module + "UpdatePanel1", Module + "Button2", Module + "Button2", "Save", Module + "TextBox1", name, Module + "TextBox2", Path.GetTempPath());
            Assert.Contains(name, added);
            Assert.Equal(Path.GetTempPath().TrimEnd('/') + "/", _data.GetWebSiteByName(name).WebPath);
        }
    }
}
