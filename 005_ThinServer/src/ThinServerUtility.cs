/*
 * Static helpers for hosting. The CreateServices overloads build WebSiteBase-derived sites through
 * WebSiteBase factories, either isolated by invariant name or from a physical directory. The other
 * helpers set Internet Explorer browser emulation for the running executable, register a virtual
 * path provider, read the installed Internet Explorer version, and forward scripting requests to a
 * cached proxy.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace ThinServer
{
    public static class ThinServerUtility
    {
        /// <summary>
        /// Overloads without hostName and port pass "localhost" and 8080 to the same factory.
        /// </summary>
        public static T CreateServices<T>(string invariantName, object[] args)
            where T : WebSiteBase
        {
            return WebSiteBase.CreateIsolatedInstance<T>(invariantName, args, "localhost", 8080);
        }

        public static T CreateServices<T>(string invariantName, object[] args, string hostName, int port)
            where T : WebSiteBase
        {
            return WebSiteBase.CreateIsolatedInstance<T>(invariantName, args, hostName, port);
        }

        public static T CreateServices<T>(string physicalDir)
            where T : WebSiteBase
        {
            return WebSiteBase.CreatePhysicalInstance<T>(physicalDir, "localhost", 8080);
        }

        public static T CreateServices<T>(string physicalDir, string hostName, int port)
            where T : WebSiteBase
        {
            return WebSiteBase.CreatePhysicalInstance<T>(physicalDir, hostName, port);
        }

        public static void RegisterBrowserVersion(int version = 10000)
        {
            // ModuleName is the executable's file name without a directory, so the registry value
            // is keyed by file name only.
            string path = Process.GetCurrentProcess().MainModule.ModuleName;
            // The same DWORD is written under both the Wow6432Node and the plain FeatureControl
            // path in HKEY_CURRENT_USER. SetValue creates either key if it is missing.
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION",
                path, version, RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION",
                path, version, RegistryValueKind.DWord);
        }

        public static void RegisterVirtualPathProvider(System.Web.Hosting.VirtualPathProvider virtualPathProvider)
        {
            // IsPrecompiledApp is false only for the registration call. It is then set to true
            // whatever it was before, and stays false if registration throws.
            Aspx.HackBuildManager.IsPrecompiledApp = false;
            System.Web.Hosting.HostingEnvironment.RegisterVirtualPathProvider(virtualPathProvider);
            Aspx.HackBuildManager.IsPrecompiledApp = true;
        }

        public static string GetInternetExplorerVersion()
        {
            var regKey = Registry.LocalMachine;
            regKey = regKey.OpenSubKey(@"Software\Microsoft\Internet Explorer");
            // using on a null key is allowed, so a missing registry key yields null without an
            // exception.
            using (regKey)
                return regKey?.GetValue("Version")?.ToString();
        }

        public static string GetObjectForScriptingRequest(string rawUrl)
        {
            // If the cached entry is not a ScriptingObjectProxy, the cast throws. An absent entry
            // returns null.
            var proxy = (Aspx.ScriptingObjectProxy)System.Web.HttpRuntime.Cache.Get(AspxWebSite.ScriptingObjectProxyKey);
            if (proxy != null)
                return proxy.ProcessRequest(rawUrl);
            
            return null;
        }
    }
}
