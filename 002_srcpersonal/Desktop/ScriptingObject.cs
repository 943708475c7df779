/*
 * Answers text requests from the desktop UI. Each request is a command name with an optional query
 * string, and ProcessRequest dispatches it. Commands read or write an XML settings file next to
 * the executable, list language files, show a folder picker on the form's thread, close the form,
 * or call a per-site host service over a named pipe. The chosen language selects the .ini file
 * handed to the site, both at construction and after each save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Windows.Forms;
using SyleZo.Information;
using SyleZo.Service.Client.HostService;
using ThinServer;

namespace SyleZo
{
    /// <summary>
    /// 回應介面經 ThinServerUtility.GetObjectForScriptingRequest 送來的請求。
    /// </summary>
    public class ScriptingObject
    {
        private readonly AspxWebSite _site;
        private readonly Form _form;
        /// <summary>
        /// When this file is absent, LoadSettings falls back to defaults with the language en-US.
        /// </summary>
        private readonly string _settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyleZo.Settings.xml");

        public ScriptingObject(AspxWebSite site, Form form)
        {
            _site = site;
            _form = form;
            ApplyLanguage(LoadSettings().Language);
        }

        private string LanguageDir
        {
            get { return Path.Combine(_site.PhysicalDir, "Language"); }
        }

        /// <summary>
        /// 處理一個請求 (例如 "GetWebSiteIsOpen?webID=1")。
        /// </summary>
        public string ProcessRequest(string rawUrl)
        {
            // Everything before the first '?' is the command. For example,
            // "GetWebSiteIsOpen?webID=1" gives the command "GetWebSiteIsOpen" and the query
            // "webID=1".
            int index = rawUrl.IndexOf('?');
            string command = index < 0 ? rawUrl : rawUrl.Substring(0, index);
            string query = index < 0 ? string.Empty : rawUrl.Substring(index + 1);

            switch (command)
            {
                case "Close":
                    // BeginInvoke returns at once, so the reply goes back without waiting for the
                    // form to close.
                    _form.BeginInvoke(new Action(_form.Close));
                    return string.Empty;
                case "SelectPath":
                    // Invoke runs the dialog on the form's UI thread and waits for the chosen
                    // path, which is empty when the dialog is cancelled.
                    return (string)_form.Invoke(new Func<string>(SelectPath));
                case "GetSettings":
                    return InfoUtility.Serialize(LoadSettings());
                case "SaveSettings":
                    // info 為未編碼的 XML。
                    var settingInfo = InfoUtility.Deserialize<SettingInfo>(query.Substring("info=".Length));
                    File.WriteAllText(_settingsFile, InfoUtility.Serialize(settingInfo));
                    ApplyLanguage(settingInfo.Language);
                    return string.Empty;
                case "GetLanguageList":
                    // Lists the file names without .ini, sorted, and each name must be a culture
                    // name or GetCultureInfo throws. For example, "fr-FR.ini" gives Name "fr-FR"
                    // paired with that culture's native name.
                    return InfoUtility.Serialize(Directory.GetFiles(LanguageDir, "*.ini").OrderBy(a => a).Select(a => Path.GetFileNameWithoutExtension(a))
                        .Select(a => new LanguageFileInfo { Name = a, CultureName = CultureInfo.GetCultureInfo(a).NativeName }).ToList());
                case "GetWebSiteIsOpen":
                    try
                    {
                        using (var client = HostService(query))
                        {
                            return (client.GetServerHomePageUrl() != null).ToString();
                        }
                    }
                    catch (CommunicationException)
                    {
                        return false.ToString();
                    }
                case "OpenServerHomePage":
                    using (var client = HostService(query))
                    {
                        Open(client.GetServerHomePageUrl());
                    }
                    return string.Empty;
                case "OpenServerFilePath":
                    using (var client = HostService(query))
                    {
                        Open(client.GetServerFilePath());
                    }
                    return string.Empty;
                default:
                    // Unknown commands return null, which differs from the empty string that
                    // acknowledges a handled command.
                    return null;
            }
        }

        private SettingInfo LoadSettings()
        {
            if (File.Exists(_settingsFile))
            {
                return InfoUtility.Deserialize<SettingInfo>(File.ReadAllText(_settingsFile));
            }
            return new SettingInfo { Language = "en-US" };
        }

        private void ApplyLanguage(string language)
        {
            string file = Path.Combine(LanguageDir, language + ".ini");
            // A missing file sets LanguageFile to null rather than keeping the previous language.
            _site.LanguageFile = File.Exists(file) ? file : null;
        }

        private string SelectPath()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                return dialog.ShowDialog(_form) == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        /// <summary>
        /// 以系統的預設程式開啟網址或資料夾 (Mono 的 shell execute 找不到它：交給 xdg-open)。
        /// </summary>
        private static void Open(string target)
        {
            // A '/' separator marks a Unix-like platform. There the target goes to xdg-open
            // wrapped in quotes so that spaces survive.
            if (Path.DirectorySeparatorChar == '/')
            {
                Process.Start("xdg-open", "\"" + target + "\"");
            }
            else
            {
                Process.Start(target);
            }
        }

        private static SyleZoHostServiceClient HostService(string query)
        {
            string webID = HttpUtility.ParseQueryString(query)["webID"];
            var binding = new NetNamedPipeBinding();
            // Both timeouts of 5 seconds bound how long a request waits for a host that does not
            // answer.
            binding.OpenTimeout = binding.SendTimeout = TimeSpan.FromSeconds(5);
            // The query's webID is joined into the pipe address, giving each site's host its own
            // endpoint. A missing webID adds nothing to the address.
            return new SyleZoHostServiceClient(binding, new EndpointAddress("net.pipe://localhost/SyleZoWebHost" + webID + "/SyleZoHostService"));
        }
    }
}
