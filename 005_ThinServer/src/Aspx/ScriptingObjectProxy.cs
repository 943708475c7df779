using System;

namespace ThinServer.Aspx
{
    /// <summary>
    /// Made in the hosting program's AppDomain around its scripting object and put into the site's
    /// HttpRuntime.Cache["Application$ScriptingObjectProxy"]: ProcessRequest called from a page runs in the hosting program.
    /// </summary>
    public class ScriptingObjectProxy : MarshalByRefObject
    {
        private readonly Func<string, string> _processRequest;

        public ScriptingObjectProxy(Func<string, string> processRequest)
        {
            this._processRequest = processRequest;
        }

        /// <summary>
        /// A null lease gives the proxy an unlimited remoting lifetime, so pages can keep calling
        /// it for as long as the site runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Ask the hosting program, e.g. "GetWebSiteIsOpen?webID=1".
        /// </summary>
        public string ProcessRequest(string rawUrl)
        {
            // This runs in the hosting program's AppDomain; only the two strings cross the
            // boundary.
            return this._processRequest(rawUrl);
        }
    }
}
