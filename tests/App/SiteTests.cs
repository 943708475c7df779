/*
 * Runs end-to-end checks of a copy of the built UI site. Each test instance copies the site to its
 * own temporary folder, starts an AspxWebSite on a free loopback port with the English language
 * file, and drives it through UiClient: a full GET first, then UpdatePanel postbacks that carry
 * the page's hidden fields. Site records are created, read and deleted through the data service's
 * named-pipe client, so each test compares the rendered page with the service's data. Names get a
 * random eight-character suffix so that they don't collide with sites already stored.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Xml;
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
        /// <summary>
        /// Goes to the service directly, not through the UI, to seed records and check what the UI
        /// did to them.
        /// </summary>
        private readonly SyleZoDataServiceClient _data = new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        /// <summary>
        /// A GUID-named folder, so no two test instances share files; Dispose deletes it with
        /// everything under it.
        /// </summary>
        private readonly string _site = Path.Combine(Path.GetTempPath(), "SyleZoSiteTests-" + Guid.NewGuid().ToString("N"));
        private readonly AspxWebSite _web;
        private readonly UiClient _ui;

        public SiteTests(ServiceProgram program)
        {
            UiClient.CopySite(_site);
            _web = ThinServerUtility.CreateServices<AspxWebSite>(_site, "127.0.0.1", Ports.Free());
            _web.LanguageFile = Path.Combine(_site, "Language", "en-US.ini");
            // A failed Start fails the constructor, so no test runs against a site that isn't
            // serving.
            Assert.True(_web.Start());
            _ui = new UiClient(_web.Url);
        }

        public void Dispose()
        {
            _web.Dispose();
            Directory.Delete(_site, true);
        }

        [Fact]
        public void PageShowsMenuAndSiteListInEnglish()
        {
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Inserted before the Get, so the new site is in the list the page renders.
            _data.InsertWebSite(name, Path.GetTempPath(), "0");

            string html = _ui.Get();

            foreach (string menu in new[] { "New site", "Setup", "Version", "Close" })
            {
                // Matching ">text</a>" requires each text to be a link's content, not just any
                // occurrence.
                Assert.Contains(">" + menu + "</a>", html);
            }
            Assert.Contains(name, html);
            Assert.Contains(">Start</a>", html);
            Assert.DoesNotContain("[#", html);
        }

        [Fact]
        public void NewSiteDialogWarnsThenAddsTheSite()
        {
            // Prefix of the unique names of the dialog's form controls; UpdatePanel1, Button2,
            // TextBox1 and TextBox2 are appended to it below.
            const string Module = "DialogBox1$PluralHolder1$PIt_1$DialogForm1$c$c$";
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The postbacks send the hidden fields read by this Get; Upload iterates them and
            // needs them set.
            _ui.Get();

            string dialog = _ui.AsyncPostBack("smoothmenu", "ToolStripMenu1$LinkButton1", "__EVENTTARGET", "ToolStripMenu1$LinkButton1");
            Assert.Contains("Site name:", dialog);
            Assert.Contains("|panelsToRefreshIDs||smoothmenu,DialogBox1$UpdatePanel1|", dialog);

            // Save is posted without name or folder values, so both required-field warnings come
            // back.
            string warnings = _ui.AsyncPostBack(Module + "UpdatePanel1", Module + "Button2", Module + "Button2", "Save");
            Assert.Contains("Enter the site name.", warnings);
            Assert.Contains("Enter the site folder.", warnings);

            string added = _ui.AsyncPostBack(Module + "UpdatePanel1", Module + "Button2", Module + "Button2", "Save", Module + "TextBox1", name, Module + "TextBox2", Path.GetTempPath());
            Assert.Contains(name, added);
            // The stored folder ends in exactly one slash: "/tmp/" stays "/tmp/" and "/tmp"
            // becomes "/tmp/".
            Assert.Equal(Path.GetTempPath().TrimEnd('/') + "/", _data.GetWebSiteByName(name).WebPath);
        }

        [Fact]
        public void DeleteAsksThenRefreshesTheList()
        {
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _data.InsertWebSite(name, Path.GetTempPath(), "0");
            // XmlConvert escapes a leading digit, so a WebID of 12 gives "_x0031_2" in the link's
            // name.
            string link = "ServerList1$TreeAccordion1$c_" + name + XmlConvert.EncodeName(_data.GetWebSiteByName(name).WebID.ToString()) + "$LinkButton4";

            // the confirm is the link's only onclick (the binding leaves no OnClick="" before it)
            Assert.Contains("id=\"" + link.Replace('$', '_') + "\" onclick=\"return confirm(&#39;Delete this site?&#39;);\"", _ui.Get());

            // The link is posted as __EVENTTARGET directly, as the browser does once the confirm
            // is accepted.
            string list = _ui.AsyncPostBack("ServerList1$TreeAccordion1$UpdatePanel1", link, "__EVENTTARGET", link);
            Assert.Contains("|panelsToRefreshIDs||container|", list);
            Assert.DoesNotContain(name, list);
            Assert.False(_data.CheckWebSiteWebName(name));
        }

        [Fact]
        public void AnErrorInAPartialPostBackReachesTheBrowser()
        {
            string name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _data.InsertWebSite(name, Path.GetTempPath(), "0");
            int webID = _data.GetWebSiteByName(name).WebID;
            string edit = "ServerList1$TreeAccordion1$c_" + name + XmlConvert.EncodeName(webID.ToString()) + "$LinkButton3";
            _ui.Get();
            // Deleting the record after the page is loaded leaves the page's Edit link pointing at
            // a site that no longer exists.
            _data.DeleteWebSite(webID);

            // the site is gone when Edit asks for it: the error delta, not an empty 500 from the refresh filter
            Assert.Contains("|error|500|", _ui.AsyncPostBack("ServerList1$TreeAccordion1$UpdatePanel1", edit, "__EVENTTARGET", edit));
        }
    }
}
