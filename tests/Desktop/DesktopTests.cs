/*
 * Starts SyleZo.exe under xvfb-run with mono and reads its first output line to learn the UI
 * address. It then drives that UI with a UiClient: it opens Setup, saves zh-TW as the language,
 * and checks both the menu and SyleZo.Settings.xml. Finally it clicks the menu entry that must end
 * the process within 30 seconds. The ServiceProgram fixture supplies the folder holding the
 * executables and the settings file to every test of the class. The finally block kills the
 * process with pkill if it is still running, so a failed assertion leaves no desktop process
 * behind.
 */
using System.Diagnostics;
using System.IO;
using SyleZo.Tests.App;
using SyleZo.Tests.Service;
using Xunit;

namespace SyleZo.Tests.Desktop
{
    /// <summary>
    /// SyleZo.exe (under Xvfb) serving the UI and answering its scripting requests, with SyleZo.Service.exe running.
    /// </summary>
    [Collection("SyleZo.Service")]
    public class DesktopTests : IClassFixture<ServiceProgram>
    {
        /// <summary>
        /// One ServiceProgram instance is shared by all tests of this class; its Folder is where
        /// the site is copied and where the settings file is written.
        /// </summary>
        private readonly ServiceProgram _program;

        public DesktopTests(ServiceProgram program)
        {
            _program = program;
        }

        [Fact]
        public void SetupSavesTheLanguageAndCloseEndsTheProgram()
        {
            // Prefix of the setup dialog's control names, joined below to UpdatePanel1, Button2
            // and DropDownList1 to form the posted names.
            const string Module = "DialogBox1$PluralHolder1$PIt_1$DialogForm1$c$c$";
            UiClient.CopySite(Path.Combine(_program.Folder, "site"));
            // The -a option lets xvfb-run choose a free display number, and the quotes keep a path
            // with spaces as one argument to mono.
            var info = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(_program.Folder, "SyleZo.exe") + "\"");
            // UseShellExecute must be false for standard output to be redirected.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process desktop = Process.Start(info);
            try
            {
                // ReadLine blocks until the program prints its first line; if output closes first
                // it returns null and the StartsWith assertion fails.
                string line = desktop.StandardOutput.ReadLine();
                Assert.StartsWith("SyleZo UI: http://127.0.0.1:", line);
                var ui = new UiClient(line.Substring("SyleZo UI: ".Length));
                Assert.Contains(">Setup</a>", ui.Get());

                // Posting the Setup link as __EVENTTARGET of the "smoothmenu" panel returns the
                // dialog, with en-US selected as the current language and zh-TW offered.
                string setup = ui.AsyncPostBack("smoothmenu", "ToolStripMenu1$LinkButton2", "__EVENTTARGET", "ToolStripMenu1$LinkButton2");
                Assert.Contains("<option selected=\"selected\" value=\"en-US\">", setup);
                Assert.Contains("value=\"zh-TW\"", setup);
                // Only the saved state is checked after this post: the next full page must show
                // the Setup link in the new language, and the settings file must contain zh-TW.
                ui.AsyncPostBack(Module + "UpdatePanel1", Module + "Button2", Module + "Button2", "Save", Module + "DropDownList1", "zh-TW");
                Assert.Contains(">設置</a>", ui.Get());
                Assert.Contains("zh-TW", File.ReadAllText(Path.Combine(_program.Folder, "SyleZo.Settings.xml")));

                ui.AsyncPostBack("smoothmenu", "ToolStripMenu1$LinkButton4", "__EVENTTARGET", "ToolStripMenu1$LinkButton4");
                // WaitForExit returns false after 30000 ms, so a program that ignores the close
                // link fails here rather than hanging the test.
                Assert.True(desktop.WaitForExit(30000));
            }
            finally
            {
                if (!desktop.HasExited)
                {
                    // pkill -f matches the whole command line, which contains the exe path that
                    // mono was given, and the call waits for pkill itself to finish.
                    Process.Start("pkill", "-f " + Path.Combine(_program.Folder, "SyleZo.exe")).WaitForExit();
                }
            }
        }
    }
}
