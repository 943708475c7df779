/*
 * Collects status, description, content type, headers and body bytes in memory and writes them out
 * in one go through Send. Built on an HttpListenerResponse, it fills that response and closes it.
 * Built for the relay, it formats a whole HTTP/1.1 message and hands it to the send callback under
 * the request's Identify. Handlers write to OutputStream; WebSiteBase reads the bytes with
 * GetOutput and passes the final array to Send.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ThinServer.Net
{
    /// <summary>
    /// A buffered response: sent once RespondEventArgs has passed it round.
    /// </summary>
    public class HttpThinResponse
    {
        /// <summary>
        /// Framing is set by the sending code from the final output, so these headers are never
        /// copied from Headers.
        /// </summary>
        private static readonly string[] hopByHopHeaders = { "Content-Length", "Transfer-Encoding", "Connection", "Keep-Alive" };

        private readonly HttpListenerResponse _response;
        private readonly TcpConnectionSendCallback _send;
        private readonly TcpConnectionEventArgs _sendArgs;
        private readonly MemoryStream _outputStream;
        private readonly NameValueCollection _headers;

        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string ContentType { get; set; }
        public NameValueCollection Headers { get { return this._headers; } }
        public Stream OutputStream { get { return this._outputStream; } }

        internal HttpThinResponse(HttpListenerResponse response)
        {
            this._response = response;
            this._outputStream = new MemoryStream();
            this._headers = new NameValueCollection();
            this.StatusCode = 200;
        }

        /// <summary>
        /// A response that goes back through the relay: Send hands the raw HTTP response to send with the request's Identify.
        /// </summary>
        internal HttpThinResponse(TcpConnectionSendCallback send, TcpConnectionEventArgs e)
            : this(null)
        {
            // The chained constructor passes a null listener response, so a set _send is what
            // picks the relay path in Send.
            this._send = send;
            this._sendArgs = e;
        }

        /// <summary>
        /// Drop what was written so far (status, headers and output).
        /// </summary>
        internal void Clear()
        {
            // Truncates the buffer rather than replacing the stream, so an OutputStream a caller
            // holds stays valid, and the state returns to a fresh 200 response.
            this._outputStream.SetLength(0);
            this._headers.Clear();
            this.StatusCode = 200;
            this.StatusDescription = null;
            this.ContentType = null;
        }

        internal byte[] GetOutput()
        {
            // Returns a copy of everything written so far, whatever the stream position.
            return this._outputStream.ToArray();
        }

        /// <summary>
        /// Send status, headers (without hop-by-hop ones) and the output to the client.
        /// </summary>
        internal void Send(byte[] output)
        {
            if (this._send != null)
            {
                this.SendRaw(output);
                return;
            }

            try
            {
                this._response.StatusCode = this.StatusCode;
                if (!string.IsNullOrEmpty(this.StatusDescription))
                {
                    this._response.StatusDescription = this.StatusDescription;
                }

                foreach (string name in this._headers.AllKeys)
                {
                    if (Array.Exists(hopByHopHeaders, a => a.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }

                    // A Content-Type entry in Headers wins over the ContentType property, which it
                    // overwrites, and is applied below through the response's ContentType.
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        this.ContentType = this._headers[name];
                        continue;
                    }

                    foreach (string value in this._headers.GetValues(name))
                    {
                        this._response.Headers.Add(name, value);
                    }
                }

                if (this.ContentType != null)
                {
                    this._response.ContentType = this.ContentType;
                }

                // Setting the length before the first write sends the body with a fixed
                // Content-Length instead of chunked encoding.
                this._response.ContentLength64 = output.Length;
                this._response.OutputStream.Write(output, 0, output.Length);
                this._response.Close();
            }
            catch (HttpListenerException)
            {
                // the client went away
                this._response.Abort();
            }
            catch (IOException)
            {
                // the client went away
                this._response.Abort();
            }
        }

        /// <summary>
        /// Send status line, headers (without hop-by-hop ones) and the output as one raw HTTP response.
        /// </summary>
        private void SendRaw(byte[] output)
        {
            StringBuilder head = new StringBuilder();
            // Uses StatusDescription when set, otherwise the standard reason phrase: 404 gives
            // "HTTP/1.1 404 Not Found".
            head.AppendFormat("HTTP/1.1 {0} {1}\r\n", this.StatusCode, this.StatusDescription ?? HttpWorkerRequest.GetStatusDescription(this.StatusCode));
            foreach (string name in this._headers.AllKeys)
            {
                if (Array.Exists(hopByHopHeaders, a => a.Equals(name, StringComparison.OrdinalIgnoreCase))
                    || name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                foreach (string value in this._headers.GetValues(name))
                {
                    head.AppendFormat("{0}: {1}\r\n", name, value);
                }
            }

            // As in the listener path, a Content-Type header is preferred over the property; it is
            // written once, after the other headers.
            string contentType = this._headers["Content-Type"] ?? this.ContentType;
            if (contentType != null)
            {
                head.AppendFormat("Content-Type: {0}\r\n", contentType);
            }

            // Content-Length is the output's byte count, and every relayed response says
            // Connection: close.
            head.AppendFormat("Content-Length: {0}\r\nConnection: close\r\n\r\n", output.Length);

            byte[] headBuffers = Encoding.UTF8.GetBytes(head.ToString());
            // The request's own event args are reused, so the reply keeps its Identify. Data
            // becomes head plus body, so a 120-byte head and a 500-byte body give 620 bytes.
            this._sendArgs.Data = new byte[headBuffers.Length + output.Length];
            Buffer.BlockCopy(headBuffers, 0, this._sendArgs.Data, 0, headBuffers.Length);
            Buffer.BlockCopy(output, 0, this._sendArgs.Data, headBuffers.Length, output.Length);
            try
            {
                // If the relay connection is already gone, the response is dropped silently.
                this._send(this._sendArgs);
            }
            catch (IOException)
            {
                // the relay went away
            }
            catch (ObjectDisposedException)
            {
                // the relay went away
            }
        }
    }
}
