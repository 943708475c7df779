/*
 * Serves an ASP.NET site by copying this assembly into the site's bin folder, creating an AspxHost
 * in a separate AppDomain through ApplicationHost, and forwarding each request to it as a
 * serializable AspxRequest. Until OnStart has run, and after OnStop, ProcessRequest answers 503.
 * The scripting delegate is kept in a field and pushed into the host's cache whenever a host
 * exists, so it can be set before or after start.
 */
using System;
using System.IO;
using System.Web.Hosting;
using ThinServer.Aspx;
using ThinServer.Net;

namespace ThinServer
{
    /// <summary>
    /// An ASP.NET site (runtime-compiled or precompiled) run by System.Web.Hosting in its own AppDomain
    /// (DefaultFile "Default.aspx"). ThinServer.dll is copied into the site's bin/ on start.
    /// </summary>
    public class AspxWebSite : WebSiteBase
    {
        internal const string ScriptingObjectProxyKey = "Application$ScriptingObjectProxy";

        /// <summary>
        /// Null before OnStart and after OnStop; ProcessRequest copies it to a local so a single
        /// value is used for the whole request.
        /// </summary>
        private AspxHost _host;
        private Func<string, string> _objectForScripting;

        internal AspxWebSite()
        {
            this.DefaultFile = "Default.aspx";
        }

        /// <summary>
        /// The hosting program's scripting object: in the site's pages
        /// ThinServerUtility.GetObjectForScriptingRequest(rawUrl) returns what it answers for rawUrl
        /// (the call crosses the AppDomain and runs in the hosting program).
        /// </summary>
        public Func<string, string> ObjectForScripting
        {
            get { return this._objectForScripting; }
            set
            {
                this._objectForScripting = value;
                // Before start only the field is set; OnStart pushes it into the new host, and
                // null removes the proxy from the cache.
                if (this._host != null)
                {
                    this._host.SetCacheItem(ScriptingObjectProxyKey, value == null ? null : new ScriptingObjectProxy(value));
                }
            }
        }

        protected override void OnStart()
        {
            string bin = Path.Combine(this.PhysicalDir, "bin");
            string source = typeof(AspxHost).Assembly.Location;
            string target = Path.Combine(bin, Path.GetFileName(source));
            Directory.CreateDirectory(bin);
            // The assembly is copied only when it is missing or its write time or size differs, so
            // an unchanged copy is not rewritten on every start.
            if (!File.Exists(target) || File.GetLastWriteTimeUtc(target) != File.GetLastWriteTimeUtc(source)
                || new FileInfo(target).Length != new FileInfo(source).Length)
            {
                File.Copy(source, target, true);
                // Giving the copy the source's write time makes the next start compare them as
                // equal.
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(source));
            }

            // CreateApplicationHost loads AspxHost's assembly from the site's bin, which is why
            // the copy comes first.
            this._host = (AspxHost)ApplicationHost.CreateApplicationHost(typeof(AspxHost), "/", this.PhysicalDir);
            // Running the setter again stores the current delegate in the new host's cache.
            this.ObjectForScripting = this._objectForScripting;
        }

        protected override void OnStop()
        {
            if (this._host != null)
            {
                // Unloading the domain discards everything in it, including the site's cache and
                // the scripting proxy.
                AppDomain.Unload(this._host.Domain);
                this._host = null;
            }
        }

        protected override void ProcessRequest(HttpThinContext context, string path)
        {
            AspxHost host = this._host;
            HttpThinResponse response = context.Response;
            if (host == null)
            {
                response.StatusCode = 503;
                return;
            }

            AspxRequest request = new AspxRequest();
            request.HttpMethod = context.HttpMethod;
            request.Page = path;
            request.Query = context.Url.Query.TrimStart('?');
            // When the served path differs from the URL path, e.g. "/" served as "Default.aspx",
            // RawUrl is rebuilt as "/Default.aspx" plus the query.
            request.RawUrl = path == context.Path.TrimStart('/') ? context.RawUrl : "/" + path + context.Url.Query;
            request.Headers = context.Headers;
            // Content-Length follows the actual body, so the runtime reads exactly these bytes.
            request.Headers["Content-Length"] = context.Body.Length.ToString();
            request.Body = context.Body;
            request.RemoteEndPoint = context.RemoteEndPoint.ToString();
            request.LocalAddress = context.LocalEndPoint.Address.ToString();
            request.LocalPort = context.LocalEndPoint.Port;

            // Blocks until the request has finished in the site's domain.
            AspxResponse answer = host.ProcessRequest(request);
            response.StatusCode = answer.StatusCode;
            response.StatusDescription = answer.StatusDescription;
            foreach (string[] header in answer.Headers)
            {
                response.Headers.Add(header[0], header[1]);
            }

            // Content-Type is moved from the header list into ContentType so it is not sent twice.
            response.ContentType = response.Headers["Content-Type"];
            response.Headers.Remove("Content-Type");
            response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
        }
    }
}
