using System;
using System.Net;

namespace ThinServer.Net
{
    /// <summary>
    /// IHttpListener on System.Net.HttpListener. Url is "http://host:port/"; host "*" listens on every address,
    /// 127.0.0.1 and localhost answer for each other.
    /// </summary>
    public class HttpThinListener : IHttpListener
    {
        private HttpListener _listener;

        public event ProcessHttpContextRequest RequestProcess;

        public string Url { get; set; }

        public bool IsListening
        {
            get { return this._listener != null && this._listener.IsListening; }
        }

        /// <summary>
        /// Start listening; throws HttpListenerException (or SocketException) when the port cannot be bound.
        /// </summary>
        public void Start()
        {
            if (this.IsListening)
            {
                return;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(this.Url);
            if (this.Url.Contains("//127.0.0.1:"))
            {
                listener.Prefixes.Add(this.Url.Replace("//127.0.0.1:", "//localhost:"));
            }
            else if (this.Url.Contains("//localhost:"))
            {
                listener.Prefixes.Add(this.Url.Replace("//localhost:", "//127.0.0.1:"));
            }

            try
            {
                listener.Start();
            }
            catch
            {
                // A failed Start leaves _listener as it was and frees the half-built listener
                // before the exception reaches the caller.
                listener.Abort();
                throw;
            }

            this._listener = listener;
            listener.BeginGetContext(this.OnGetContext, listener);
        }

        private void OnGetContext(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                // stopped
                return;
            }

            try
            {
                // Accept the next request before handling this one, so a slow handler does not
                // hold up other clients.
                listener.BeginGetContext(this.OnGetContext, listener);
            }
            catch (Exception)
            {
                // stopped: answer this last request still
            }

            ProcessHttpContextRequest handler = this.RequestProcess;
            if (handler != null)
            {
                try
                {
                    handler(new HttpThinContext(context));
                }
                catch (Exception)
                {
                    // the client went away while its body was read, or the handler failed: answer 500 where the client is still there
                    try
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // If even the 500 answer cannot be written, the connection is dropped.
                        context.Response.Abort();
                    }
                }
            }
            else
            {
                // With no handler attached, the request is dropped without an answer.
                context.Response.Abort();
            }
        }

        public void Stop()
        {
            if (this._listener != null)
            {
                this._listener.Close();
                this._listener = null;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }
    }
}
