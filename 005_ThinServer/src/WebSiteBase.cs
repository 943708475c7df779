/*
 * Base class for one served site: it owns a file storage, one HTTP listener on HostName:Port and
 * any extra listeners. The static Create methods build the storage and set host and port on an
 * instance made through its parameterless constructor. Every listener calls ProcessHttpContext,
 * which settles folder requests itself, leaves files to the subclass's ProcessRequest and turns
 * exceptions into a 500 page. Respond then optionally translates text output, lets Responding
 * handlers change it, and sends it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using ThinServer.Config;
using ThinServer.Language;
using ThinServer.Net;

namespace ThinServer
{
    /// <summary>
    /// A site served by ThinServer on host:port: a folder (CreatePhysicalInstance) or a FileLoader's files
    /// copied into isolated storage (CreateIsolatedInstance).
    /// </summary>
    public abstract class WebSiteBase : IDisposable
    {
        private StorageFileManager _storage;
        private IHttpListener _listener;
        private readonly List<IHttpListener> _otherListeners = new List<IHttpListener>();
        private string _hostName;
        private int _port;

        /// <summary>
        /// Every response passes through here before it is sent: change e.Output to send something else.
        /// </summary>
        public event EventHandler<RespondEventArgs> Responding;

        public string HostName { get { return this._hostName; } }
        public int Port { get { return this._port; } }

        /// <summary>
        /// The folder the site is served from.
        /// </summary>
        public string PhysicalDir { get { return this._storage.PhysicalDir; } }

        /// <summary>
        /// The file a request for a folder gets.
        /// </summary>
        public string DefaultFile { get; set; }

        /// <summary>
        /// List the folder when it has no default file.
        /// </summary>
        public bool ShowDirectoryPage { get; set; }

        /// <summary>
        /// The language .ini whose keys replace the [#Key] tags of text responses (null: no translation).
        /// </summary>
        public string LanguageFile { get; set; }

        /// <summary>
        /// "http://HostName:Port/"
        /// </summary>
        public string Url
        {
            get { return string.Format("http://{0}:{1}/", this._hostName, this._port); }
        }

        public bool IsListening
        {
            get { return this._listener != null && this._listener.IsListening; }
        }

        #region Create
        public static T CreateIsolatedInstance<T>(string invariantName, object[] args, string hostName, int port)
            where T : WebSiteBase
        {
            // Every file of the loader is copied into isolated storage before the site exists, so
            // requests are served from the copies.
            StorageFileManager storage = new IsolatedStorageFileManager(ThinServerConfigSection.GetFileLoader(invariantName, args));
            storage.CopyAllFiles();
            return CreateInstance<T>(storage, hostName, port);
        }

        public static T CreatePhysicalInstance<T>(string physicalDir, string hostName, int port)
            where T : WebSiteBase
        {
            return CreateInstance<T>(new PhysicalFileManager(physicalDir), hostName, port);
        }

        private static T CreateInstance<T>(StorageFileManager storage, string hostName, int port)
            where T : WebSiteBase
        {
            // The second argument allows a non-public parameterless constructor; the fields are
            // set before the caller gets the site.
            T site = (T)Activator.CreateInstance(typeof(T), true);
            site._storage = storage;
            site._hostName = hostName;
            site._port = port;
            return site;
        }
        #endregion Create

        #region Start / Stop
        /// <summary>
        /// Start serving; false when HostName:Port cannot be bound.
        /// </summary>
        public bool Start()
        {
            if (this.IsListening)
            {
                return true;
            }

            // OnStart runs before the port is bound, and a bind failure calls OnStop so a subclass
            // can undo its start work.
            this.OnStart();

            IHttpListener listener = new HttpThinListener { Url = this.Url };
            listener.RequestProcess += this.ProcessHttpContext;
            try
            {
                listener.Start();
            }
            catch (Win32Exception)
            {
                // HttpListenerException and SocketException both derive from Win32Exception, so a
                // busy or refused port ends here with false. Other exceptions reach the caller
                // without OnStop.
                this.OnStop();
                return false;
            }

            this._listener = listener;
            return true;
        }

        /// <summary>
        /// Let one more listener (e.g. a RelayThinListener) answer for the started site until Stop; false when it cannot start.
        /// </summary>
        public bool AddListener(IHttpListener listener)
        {
            // Extra listeners share ProcessHttpContext, so the same site answers through them. A
            // SocketException from Start disposes the listener and returns false.
            listener.RequestProcess += this.ProcessHttpContext;
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                listener.Dispose();
                return false;
            }

            this._otherListeners.Add(listener);
            return true;
        }

        public void Stop()
        {
            // Extra listeners are closed first. OnStop runs only if the main listener exists, so
            // Stop on a site that never started does not call it.
            this._otherListeners.ForEach(a => a.Dispose());
            this._otherListeners.Clear();
            if (this._listener != null)
            {
                this._listener.Dispose();
                this._listener = null;
                this.OnStop();
            }
        }

        /// <summary>
        /// Called before the listener starts.
        /// </summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Called after the listener stopped (or failed to start).
        /// </summary>
        protected virtual void OnStop()
        {
        }

        public void Dispose()
        {
            this.Stop();
            this._storage.Dispose();
        }
        #endregion Start / Stop

        #region Request
        /// <summary>
        /// Answer one request for a relative path ("dir/file.ext") into context.Response.
        /// </summary>
        protected abstract void ProcessRequest(HttpThinContext context, string path);

        internal bool FileExists(string path)
        {
            return this._storage.FileExists(path);
        }

        internal Stream OpenFile(string path)
        {
            return this._storage.OpenFile(path);
        }

        /// <summary>
        /// The HTTP listener accepts the next request before handling one, so calls here can
        /// overlap, and ProcessRequest overrides must allow that.
        /// </summary>
        private void ProcessHttpContext(HttpThinContext context)
        {
            HttpThinResponse response = context.Response;
            // Paths here are relative: the leading slash is removed, so the site root is the empty
            // string.
            string path = context.Path.TrimStart('/');
            try
            {
                if (path == string.Empty || this._storage.DirectoryExists(path))
                {
                    // A folder asked for without a trailing slash is redirected: "/docs?x=1" gets
                    // 301 to "/docs/?x=1", so relative links resolve inside it. The root never
                    // redirects, as its path is empty.
                    string defaultPath = path == string.Empty || path.EndsWith("/") ? path : path + "/";
                    if (defaultPath != path)
                    {
                        response.StatusCode = 301;
                        response.Headers["Location"] = "/" + defaultPath + context.Url.Query;
                    }
                    else if (!string.IsNullOrEmpty(this.DefaultFile) && this._storage.FileExists(path + this.DefaultFile))
                    {
                        // With DefaultFile "index.html" present in "docs/", path becomes
                        // "docs/index.html", which is also the path Respond and Responding
                        // handlers see.
                        path += this.DefaultFile;
                        this.ProcessRequest(context, path);
                    }
                    else if (this.ShowDirectoryPage)
                    {
                        this.WriteDirectoryPage(response, path);
                    }
                    else
                    {
                        // A folder with no default file and no listing still goes to
                        // ProcessRequest with its folder path.
                        this.ProcessRequest(context, path);
                    }
                }
                else
                {
                    this.ProcessRequest(context, path);
                }
            }
            catch (Exception ex)
            {
                // Whatever was written is dropped, and the exception text becomes the 500 body; it
                // still goes through Respond below.
                response.Clear();
                response.StatusCode = 500;
                response.ContentType = "text/plain; charset=utf-8";
                byte[] buffers = Encoding.UTF8.GetBytes(ex.ToString());
                response.OutputStream.Write(buffers, 0, buffers.Length);
            }

            this.Respond(context, path);
        }

        private void WriteDirectoryPage(HttpThinResponse response, string path)
        {
            StringBuilder html = new StringBuilder();
            string title = WebUtility.HtmlEncode("/" + path);
            html.AppendFormat("<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body><h1>{0}</h1><ul>", title);
            if (path != string.Empty)
            {
                // The parent link is left out at the site root.
                html.Append("<li><a href=\"../\">..</a></li>");
            }

            foreach (string name in this._storage.GetDirectoryNames(path))
            {
                // Names are escaped for the URL and HTML-encoded for display. Folders get a
                // trailing slash so their links open without a redirect.
                html.AppendFormat("<li><a href=\"{0}/\">{1}/</a></li>", Uri.EscapeDataString(name), WebUtility.HtmlEncode(name));
            }

            foreach (string name in this._storage.GetFileNames(path))
            {
                html.AppendFormat("<li><a href=\"{0}\">{1}</a></li>", Uri.EscapeDataString(name), WebUtility.HtmlEncode(name));
            }

            html.Append("</ul></body></html>");
            response.ContentType = "text/html; charset=utf-8";
            byte[] buffers = Encoding.UTF8.GetBytes(html.ToString());
            response.OutputStream.Write(buffers, 0, buffers.Length);
        }

        /// <summary>
        /// Translate text output, let RespondEventArgs pass it round, send it.
        /// </summary>
        private void Respond(HttpThinContext context, string path)
        {
            HttpThinResponse response = context.Response;
            RespondEventArgs e = new RespondEventArgs(path, response, response.GetOutput());

            // The property is checked before the header. An empty string, when neither is set,
            // counts as not text.
            string contentType = response.ContentType ?? response.Headers["Content-Type"] ?? string.Empty;
            // Translation runs only with a LanguageFile set, a text content type and output that
            // is valid UTF-8, so binary output is left alone.
            if (this.LanguageFile != null && IsText(contentType) && UTF8Checker.IsValid(e.OriginalOutput))
            {
                byte[] output = e.OriginalOutput;
                using (Stream iniFile = File.OpenRead(this.LanguageFile))
                {
                    // The path is passed regex-escaped, so its dots and other special characters
                    // count literally where it is used as a pattern.
                    Translation translation = new Translation(iniFile, Regex.Escape(path));
                    string ajax = context.Headers["X-MicrosoftAjax"];
                    // Partial-page updates, marked by an X-MicrosoftAjax header containing
                    // "Delta=true", use the Ajax-aware replacement.
                    if (ajax != null && ajax.IndexOf("Delta=true", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        translation.ReplaceFileWordsWhenAjax(ref output);
                    }
                    else
                    {
                        translation.ReplaceFileWords(ref output);
                    }
                }

                // Only when replacement hands back a new array is e.Output set, so OriginalOutput
                // keeps the untranslated bytes for Responding handlers.
                if (output != e.OriginalOutput)
                {
                    e.Output = output;
                }
            }

            EventHandler<RespondEventArgs> handler = this.Responding;
            if (handler != null)
            {
                handler(this, e);
            }

            // A null e.Output sends OriginalOutput unchanged.
            response.Send(e.Output ?? e.OriginalOutput);
        }

        private static bool IsText(string contentType)
        {
            // "text/html; charset=utf-8", "application/json" and "application/x-javascript" count
            // as text; "image/png" does not.
            return contentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase)
                || contentType.IndexOf("javascript", StringComparison.OrdinalIgnoreCase) >= 0
                || contentType.IndexOf("json", StringComparison.OrdinalIgnoreCase) >= 0;
        }
        #endregion Request
    }
}
