/*
 * Runs the built SyleZo.Service.exe under mono as an xUnit fixture and talks to it through WCF
 * named-pipe clients for its data and management services. ServiceProgram copies the build
 * folder's programs into a temporary folder, starts the process and blocks until it prints its
 * start line. Stop sends SIGTERM; Dispose stops the process if it is still running and deletes the
 * folder. The tests insert, read, update and delete web-site rows and the Setting row, ask for a
 * start of a site whose folder is missing, and restart the process to see that rows persist. The
 * shared collection name makes xUnit run these classes one after another, not alongside
 * WebHostTests on the same pipes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using SyleZo.Service.Client.DataService;
using SyleZo.Service.Client.ManagementService;
using Xunit;

namespace SyleZo.Tests.Service
{
    /// <summary>
    /// Starts a copy of build/SyleZo.Service.exe (own folder and database, on the programs' port) for the tests.
    /// </summary>
    public sealed class ServiceProgram : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "SyleZoServiceTests-" + Guid.NewGuid().ToString("N"));
        public Process Process;
        public string StartLines;

        public ServiceProgram()
        {
            // The build folder is taken two levels above the test assembly's base directory.
            string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "build"));
            Directory.CreateDirectory(Folder);
            // Only .dll, .exe and .config files are copied. The SyleZo.db that the restart test
            // finds in Folder is therefore created by this copy of the service.
            foreach (string file in Directory.GetFiles(build).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".config")))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }

            Start();
        }

        public void Start()
        {
            // Quoting the path keeps it one argument to mono even if the temporary path contains
            // spaces.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "SyleZo.Service.exe") + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process = Process.Start(info);
            StartLines = "";
            string line;
            // ReadLine blocks until the process writes a line or closes its output. Null means it
            // ended before the start line, which falls through to the exception with everything it
            // printed.
            while ((line = Process.StandardOutput.ReadLine()) != null)
            {
                StartLines += line + "\n";
                // StartLines holds every line up to and including this one, so results printed
                // while starting, such as per-site start results, can be searched later.
                if (line.StartsWith("SyleZo.Service started"))
                {
                    return;
                }
            }

            throw new InvalidOperationException("SyleZo.Service.exe did not start: " + StartLines);
        }

        /// <summary>Stops the program as the system does (SIGTERM) and returns its exit code.</summary>
        public int Stop()
        {
            // kill runs as its own process and is awaited. The 30-second wait then bounds how long
            // the service may take to shut down before the assert fails.
            Process.Start("kill", "-TERM " + Process.Id).WaitForExit();
            Assert.True(Process.WaitForExit(30000));
            return Process.ExitCode;
        }

        public void Dispose()
        {
            // A test may already have stopped the process; this check avoids signalling one that
            // has ended.
            if (!Process.HasExited)
            {
                Stop();
            }

            Directory.Delete(Folder, true);
        }
    }

    [Collection("SyleZo.Service")]
    public class SyleZoServiceTests : IClassFixture<ServiceProgram>
    {
        private readonly ServiceProgram _program;

        public SyleZoServiceTests(ServiceProgram program)
        {
            _program = program;
        }

        /// <summary>
        /// A new client per call on the fixed pipe address. The restart test relies on this to
        /// reach the new process after its old channel's process ended.
        /// </summary>
        private static SyleZoDataServiceClient Data()
        {
            return new SyleZoDataServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoDataService"));
        }

        [Fact]
        public void WebSitesAreInsertedFoundUpdatedAndDeleted()
        {
            var client = Data();
            client.InsertWebSite("Alpha", "/srv/alpha", "HTML");
            client.InsertWebSite("Beta", "/srv/beta", "ASP.NET");
            WebSite alpha = client.GetWebSiteByName("Alpha");
            // The test expects consecutive inserts to get consecutive IDs, so Beta is read as
            // Alpha's ID plus one.
            WebSite beta = client.GetWebSite(alpha.WebID + 1);
            // The defaults the test expects on a new row are host "*", port 80, auto-switch on and
            // not started.
            Assert.Equal(new[] { "/srv/alpha", "HTML", "*" }, new[] { alpha.WebPath, alpha.WebType, alpha.HostName });
            Assert.Equal(80, alpha.Port);
            Assert.True(alpha.IsAutoSwitch);
            Assert.False(alpha.StartServer);
            Assert.Equal("Beta", beta.WebName);
            Assert.Contains(client.GetAllWebSiteList(), a => a.WebName == "Beta" && a.WebType == "ASP.NET");

            Assert.True(client.CheckWebSiteWebName("Beta"));
            Assert.True(client.CheckWebSiteWebPath("/srv/alpha"));
            Assert.True(client.CheckWebSiteWebID(beta.WebID));
            Assert.False(client.CheckWebSiteWebName("Gamma"));
            Assert.False(client.CheckWebSiteWebPath("/srv/gamma"));

            // UpdateWebSite replaces every column, the name included, so Beta is found afterwards
            // as Gamma under the same WebID.
            client.UpdateWebSite(beta.WebID, "Gamma", "/srv/gamma", "HTML", "localhost", 8080, false, "index.html");
            client.UpdateWebSiteHostSwitch(alpha.WebID, "example.local", 8081);
            client.UpdateWebSiteStartServer(alpha.WebID, true);
            WebSite gamma = client.GetWebSiteByName("Gamma");
            Assert.Equal(new object[] { beta.WebID, "/srv/gamma", "HTML", "localhost", 8080, false, "index.html" },
                new object[] { gamma.WebID, gamma.WebPath, gamma.WebType, gamma.HostName, gamma.Port, gamma.IsAutoSwitch, gamma.DefaultFile });
            alpha = client.GetWebSite(alpha.WebID);
            Assert.Equal(new object[] { "example.local", 8081, true }, new object[] { alpha.HostName, alpha.Port, alpha.StartServer });
            // Only rows whose StartServer flag is set are listed. Alpha is in the list; Gamma,
            // never set, keeps the false default and is not.
            Assert.Contains(alpha.WebID, client.GetStartServerWebSiteIDList());
            Assert.DoesNotContain(gamma.WebID, client.GetStartServerWebSiteIDList());

            client.DeleteWebSite(gamma.WebID);
            Assert.False(client.CheckWebSiteWebID(gamma.WebID));
            Assert.DoesNotContain(client.GetAllWebSiteList(), a => a.WebID == gamma.WebID);
            // Clears Alpha's flag so the row is not left marked to start in the database the other
            // tests of this fixture share.
            client.UpdateWebSiteStartServer(alpha.WebID, false);
        }

        [Fact]
        public void SettingIsCreatedOnFirstReadAndUpdated()
        {
            var client = Data();
            Setting setting = client.GetSetting();
            // The first read creates the row with a new non-empty GUID. The second read must
            // return the same GUID, not make another row.
            Assert.NotEqual(Guid.Empty, setting.ClientGUID);
            Assert.Equal(setting.ClientGUID, client.GetSetting().ClientGUID);

            Guid guid = Guid.NewGuid();
            // The arguments are ShowDirectoryPage, UseServer, ClientGUID, ServerHostName and
            // ServerPort, in the order the assert below reads them back.
            client.UpdateSetting(false, false, guid, "relay.local", 7000);
            setting = client.GetSetting();
            Assert.Equal(new object[] { false, false, guid, "relay.local", 7000 },
                new object[] { setting.ShowDirectoryPage, setting.UseServer, setting.ClientGUID, setting.ServerHostName, setting.ServerPort });
        }

        [Fact]
        public void ManagementServiceAnswersForAMissingFolder()
        {
            var data = Data();
            // The folder does not exist, so StartServer reports PathNotExist rather than starting
            // a host.
            data.InsertWebSite("Missing", "/nonexistent/sylezo", "HTML");
            int webID = data.GetWebSiteByName("Missing").WebID;
            var management = new SyleZoManagementServiceClient(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SyleZo/SyleZoManagementService"));
            Assert.Equal(StartServerResultType.PathNotExist, management.StartServer(webID));
            // Stopping a site that never started is expected not to throw.
            management.StopServer(webID);
            data.DeleteWebSite(webID);
        }

        [Fact]
        public void RowsSurviveARestartAndRunningSitesAreStartedAgain()
        {
            var client = Data();
            client.InsertWebSite("Kept", "/nonexistent/kept", "HTML");
            int webID = client.GetWebSiteByName("Kept").WebID;
            // Marked to start so that the restarted service tries this site by itself and reports
            // the result in its start output.
            client.UpdateWebSiteStartServer(webID, true);
            // Read first so the Setting row exists before it is updated, as the first read is what
            // creates it.
            client.GetSetting();
            client.UpdateSetting(true, false, Guid.NewGuid(), "kept.local", 7001);

            // SIGTERM is expected to end the service with exit code 0, leaving the database file
            // in the copied folder.
            Assert.Equal(0, _program.Stop());
            Assert.True(File.Exists(Path.Combine(_program.Folder, "SyleZo.db")));
            // Start replaces Process and StartLines on the same fixture, so later tests and
            // Dispose work with the new process.
            _program.Start();

            client = Data();
            Assert.Equal("/nonexistent/kept", client.GetWebSite(webID).WebPath);
            Assert.Equal("kept.local", client.GetSetting().ServerHostName);
            // The restarted service is expected to print the start attempt for this site, by its
            // ID, before its start line.
            Assert.Contains("WebSite " + webID + ": PathNotExist", _program.StartLines);
            client.DeleteWebSite(webID);
        }
    }
}
