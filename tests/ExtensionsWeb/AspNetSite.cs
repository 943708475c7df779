/*
 * Builds a precompiled ASP.NET site in a temp folder on first use and hosts it through
 * ApplicationHost, so the site's requests run in the application domain that ASP.NET creates for
 * it. The static Get and Post calls go through the lazily created proxy to Process, which feeds
 * one SimpleWorkerRequest subclass to HttpRuntime. That request class captures the status and the
 * response body, and signals when the request ends. Post rebuilds a form body from the hidden
 * inputs of the previous response plus the given overrides, so view state carries across calls.
 * FormPage is the base of the test pages: it builds a server form in code and hands it to each
 * subclass's Build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace SyleZo.Tests.ExtensionsWeb
{
    /// <summary>
    /// ASP.NET hosted in the test process: a precompiled site in a temp folder whose pages are the
    /// <see cref="System.Web.UI.Page"/> classes of this namespace (at "/{ClassName}.aspx"), with
    /// Tests.dll and Extensions.Web.dll in its bin/. Requests run the real page life cycle.
    /// </summary>
    public sealed class AspNetSite : MarshalByRefObject
    {
        /// <summary>
        /// Lazy's default mode is thread-safe, so the site is built and hosted once per test
        /// process even if two test classes call Get at the same time.
        /// </summary>
        private static readonly Lazy<AspNetSite> Shared = new Lazy<AspNetSite>(Create);

        private static AspNetSite Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sylezo-web-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(bin);
            // The host domain loads pages and controls from bin, so both the test assembly and the
            // Extensions.Web assembly must be copied there.
            foreach (var assembly in new[] { typeof(AspNetSite).Assembly, typeof(Extensions.Web.UI.UserControl).Assembly })
                File.Copy(assembly.Location, Path.Combine(bin, Path.GetFileName(assembly.Location)));
            // Marks the site as precompiled and not updatable, so ASP.NET takes each page's type
            // from the .compiled files instead of compiling the .aspx text.
            File.WriteAllText(Path.Combine(dir, "PrecompiledApp.config"), "<precompiledApp version=\"2\" updatable=\"false\"/>");
            // Takes every concrete Page subclass in this namespace, in any of the test files; the
            // abstract FormPage is skipped.
            foreach (var page in typeof(AspNetSite).Assembly.GetTypes().Where(t => t.Namespace == typeof(AspNetSite).Namespace && !t.IsAbstract && typeof(System.Web.UI.Page).IsAssignableFrom(t)))
            {
                // An empty .aspx file stands at each page's virtual path, and the .compiled
                // preserve entry maps "/Name.aspx" to the page type by its assembly and full name.
                File.WriteAllText(Path.Combine(dir, page.Name + ".aspx"), "");
                File.WriteAllText(Path.Combine(bin, page.Name + ".compiled"), "<preserve resultType=\"3\" virtualPath=\"/" + page.Name
                    + ".aspx\" assembly=\"" + page.Assembly.GetName().Name + "\" type=\"" + page.FullName + "\"/>");
            }
            // CreateApplicationHost builds the application domain, creates an AspNetSite inside
            // it, and returns a remoting proxy; this is why the class derives from
            // MarshalByRefObject.
            return (AspNetSite)ApplicationHost.CreateApplicationHost(typeof(AspNetSite), "/", dir);
        }

        /// <summary>
        /// A null lease gives the proxy an unlimited lifetime, so the shared host is not
        /// disconnected between tests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>GET of a page; returns its HTML.</summary>
        public static string Get(string page)
        {
            // A null form means a GET with no body and no form headers.
            return Shared.Value.Process("GET", page, null);
        }

        /// <summary>Posts the form of a previous response back (its hidden fields, e.g. __VIEWSTATE) with the given fields.</summary>
        public static string Post(string page, string previousHtml, params string[] nameValues)
        {
            // Each hidden input becomes a dictionary of its attributes with HTML-decoded values.
            // Inputs without a name are dropped, and a missing value becomes "". For example,
            // value="a&amp;b" posts as a&b. ToDictionary throws if two hidden inputs share a name.
            var fields = Regex.Matches(previousHtml, "<input[^>]*type=\"hidden\"[^>]*>").Cast<Match>()
                .Select(m => Regex.Matches(m.Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value)))
                .Where(a => a.ContainsKey("name")).ToDictionary(a => a["name"], a => a.ContainsKey("value") ? a["value"] : "");
            // The arguments are name/value pairs that override or add fields; an odd count throws
            // IndexOutOfRangeException on the last name.
            for (int i = 0; i < nameValues.Length; i += 2)
                fields[nameValues[i]] = nameValues[i + 1];
            // Keys and values are URL-encoded and joined with & into the form body.
            return Shared.Value.Process("POST", page, string.Join("&", fields.Select(a => HttpUtility.UrlEncode(a.Key) + "=" + HttpUtility.UrlEncode(a.Value))));
        }

        /// <summary>Runs one request in the site's domain and waits for its end.</summary>
        public string Process(string verb, string page, string form)
        {
            var output = new StringWriter();
            var request = new Request(page, verb, form == null ? null : Encoding.UTF8.GetBytes(form), output);
            // ProcessRequest can finish the request on another thread, so completion is taken from
            // EndOfRequest rather than from this call returning.
            HttpRuntime.ProcessRequest(request);
            // Waits at most 60 seconds; a page that never ends the request becomes a
            // TimeoutException naming the verb and page.
            if (!request.Ended.WaitOne(TimeSpan.FromSeconds(60)))
                throw new TimeoutException(verb + " " + page);
            // Any status other than 200 (a page exception, for example) throws with the response
            // text appended, for diagnosis.
            if (request.Status != 200)
                throw new InvalidOperationException(verb + " " + page + ": " + request.Status + "\n" + request);
            return request.ToString();
        }

        private sealed class Request : SimpleWorkerRequest
        {
            private readonly string _verb;
            private readonly byte[] _body;
            public readonly ManualResetEvent Ended = new ManualResetEvent(false);
            public readonly MemoryStream Body = new MemoryStream();
            public int Status = 200;

            /// <summary>
            /// The base class takes the page path without its leading slash, with an empty query
            /// string; the output writer is unused because the body is captured in
            /// SendResponseFromMemory.
            /// </summary>
            public Request(string page, string verb, byte[] body, TextWriter output)
                : base(page.TrimStart('/'), "", output)
            {
                _verb = verb;
                _body = body;
            }

            public override string GetHttpVerbName() { return _verb; }

            /// <summary>
            /// With a body, the request reports a form content type and the body's length, so
            /// ASP.NET parses the body as form fields; all other headers come from the base class.
            /// </summary>
            public override string GetKnownRequestHeader(int index)
            {
                if (_body != null && index == HeaderContentType)
                    return "application/x-www-form-urlencoded";
                if (_body != null && index == HeaderContentLength)
                    return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody() { return _body; }

            /// <summary>
            /// The whole body is supplied up front, so ASP.NET never asks to read more.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }

            /// <summary>
            /// Only the code is kept; it stays 200 if ASP.NET never sends a status.
            /// </summary>
            public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }

            public override void EndOfRequest() { Ended.Set(); }

            /// <summary>
            /// The response body is decoded as UTF-8.
            /// </summary>
            public override string ToString() { return Encoding.UTF8.GetString(Body.ToArray()); }
        }
    }

    /// <summary>A page built in code (as the generated ASP classes do) with one server form; served at "/{ClassName}.aspx".</summary>
    public abstract class FormPage : System.Web.UI.Page
    {
        protected FormPage()
        {
            // Gives the code-built page the app-relative path that a compiled "/Name.aspx" page
            // has.
            AppRelativeVirtualPath = "~/" + GetType().Name + ".aspx";
        }

        /// <summary>
        /// FrameworkInitialize runs before Init on every request, so the form and everything Build
        /// adds exist in time for view state and post data to be loaded.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            var form = new System.Web.UI.HtmlControls.HtmlForm { ID = "form1" };
            Controls.Add(form);
            Build(form);
        }

        protected abstract void Build(System.Web.UI.Control form);
    }
}
