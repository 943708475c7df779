/*
 * Wraps one HTTP request as read-only data plus a buffered HttpThinResponse, built either from an
 * HttpListenerContext or from a raw request message that came over a relay connection. The
 * listener constructor copies fields that are already parsed. The relay constructor parses the
 * request line, headers and body out of the bytes itself. Either way, the response is bound back
 * to the channel the request came from.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using ThinServer.Common;

namespace ThinServer.Net
{
    /// <summary>
    /// One request and its buffered response.
    /// </summary>
    public class HttpThinContext
    {
        private readonly string _httpMethod;
        private readonly string _rawUrl;
        private readonly Uri _url;
        private readonly NameValueCollection _headers;
        private readonly byte[] _body;
        private readonly IPEndPoint _remoteEndPoint;
        private readonly IPEndPoint _localEndPoint;
        private readonly HttpThinResponse _response;

        public string HttpMethod { get { return this._httpMethod; } }
        public string RawUrl { get { return this._rawUrl; } }
        public Uri Url { get { return this._url; } }
        public NameValueCollection Headers { get { return this._headers; } }
        public byte[] Body { get { return this._body; } }
        public IPEndPoint RemoteEndPoint { get { return this._remoteEndPoint; } }
        public IPEndPoint LocalEndPoint { get { return this._localEndPoint; } }
        public HttpThinResponse Response { get { return this._response; } }

        /// <summary>
        /// The decoded path of the URL, e.g. "/View/Page.aspx".
        /// </summary>
        public string Path
        {
            // AbsolutePath keeps percent escapes, so they are decoded here: "/My%20Page.aspx"
            // gives "/My Page.aspx".
            get { return Uri.UnescapeDataString(this._url.AbsolutePath); }
        }

        internal HttpThinContext(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            this._httpMethod = request.HttpMethod;
            this._rawUrl = request.RawUrl;
            this._url = request.Url;
            this._headers = new NameValueCollection(request.Headers);
            // Without an entity body the array is empty, never null.
            this._body = request.HasEntityBody ? request.InputStream.ToArray() : new byte[0];
            this._remoteEndPoint = request.RemoteEndPoint;
            this._localEndPoint = request.LocalEndPoint;
            this._response = new HttpThinResponse(context.Response);
        }

        /// <summary>
        /// A request that came through the relay as raw HTTP bytes (e.Data); the response goes back through send.
        /// </summary>
        internal HttpThinContext(TcpConnectionEventArgs e, TcpConnectionSendCallback send, EndPoint remoteEndPoint, EndPoint localEndPoint)
        {
            byte[] data = e.Data;
            int headSize = 0;
            // Finds the blank line that ends the head, so headSize stops at the first "\r\n\r\n".
            // With none, it stops three bytes before the end, which leaves the body below empty.
            while (headSize + 3 < data.Length && !(data[headSize] == '\r' && data[headSize + 1] == '\n' && data[headSize + 2] == '\r' && data[headSize + 3] == '\n'))
            {
                headSize++;
            }

            string[] lines = Encoding.UTF8.GetString(data, 0, headSize).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] requestLine = lines[0].Split(' ');
            this._headers = new NameValueCollection();
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                // Lines without a colon, or starting with one, are skipped. A repeated name adds a
                // second value under that name.
                if (colon > 0)
                {
                    this._headers.Add(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim());
                }
            }

            this._httpMethod = requestLine[0];
            this._rawUrl = requestLine[1];
            this._remoteEndPoint = (IPEndPoint)remoteEndPoint;
            this._localEndPoint = (IPEndPoint)localEndPoint;
            this._url = new Uri("http://" + (this._headers["Host"] ?? this._localEndPoint.ToString()) + this._rawUrl);
            this._body = new byte[Math.Max(0, data.Length - headSize - 4)];
            // The body is the tail after the head and its four-byte blank line: with 100 bytes and
            // headSize 60, the last 36 bytes, from offset 64, are copied.
            Buffer.BlockCopy(data, data.Length - this._body.Length, this._body, 0, this._body.Length);
            this._response = new HttpThinResponse(send, e);
        }
    }
}
