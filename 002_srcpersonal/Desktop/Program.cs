/*
 * Starts the desktop app. It registers the browser version, then serves the site folder next to
 * the executable on a free loopback port. It passes the scripting object's request handler to the
 * site and runs the window. The site is disposed once the window closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SyleZo.Service.Client;
using ThinServer;

namespace SyleZo
{
    /// <summary>
    /// SyleZo 桌面程式：以 ThinServer 提供 SyleZo.App 介面，並顯示於自己的視窗。
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            try
            {
                ThinServerUtility.RegisterBrowserVersion();
            }
            catch
            {
                // 沒有 Internet Explorer 的系統 (Mono)。
            }

            string siteDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
            // The site's URL is fixed before Start. If listening fails, the URL is printed and
            // Main returns before the window opens.
            using (var site = ThinServerUtility.CreateServices<AspxWebSite>(siteDir, "127.0.0.1", EndpointUtility.GetFreePrivatePort()))
            {
                var form = new MainForm(site.Url);
                var scripting = new ScriptingObject(site, form);
                site.ObjectForScripting = scripting.ProcessRequest;
                // The form and the scripting handler are set up before Start, so the site has a
                // handler from its first request.
                if (!site.Start())
                {
                    Console.WriteLine("SyleZo: cannot listen on " + site.Url);
                    return;
                }

                Console.WriteLine("SyleZo UI: " + site.Url);
                Application.Run(form);
            }
        }
    }
}
