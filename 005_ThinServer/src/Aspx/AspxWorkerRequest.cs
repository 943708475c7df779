/*
 * Adapts one AspxRequest to ASP.NET's worker-request contract so HttpRuntime can run it inside the
 * site's AppDomain, and gathers what the runtime sends back into an AspxResponse. The request
 * overrides only read fields of _request, while the response overrides add status, headers and
 * body bytes to _response and the _body stream. The caller must start HttpRuntime.ProcessRequest
 * first and then call WaitForEndOfRequest, which blocks until EndOfRequest signals the event and
 * only then copies the buffered body into the response.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Microsoft.Win32.SafeHandles;

namespace ThinServer.Aspx
{
    /// <summary>
    /// Carries one request into HttpRuntime and collects status, headers and body.
    /// </summary>
    internal class AspxWorkerRequest : SimpleWorkerRequest
    {
        /// <summary>
        /// The request as it arrived from the calling AppDomain; every Get override below reads
        /// from it.
        /// </summary>
        private readonly AspxRequest _request;
        private readonly AspxResponse _response;
        /// <summary>
        /// Body bytes from every SendResponse call pile up here in call order; WaitForEndOfRequest
        /// turns them into Response.Body.
        /// </summary>
        private readonly MemoryStream _body;
        /// <summary>
        /// Starts unsignaled; only EndOfRequest sets it.
        /// </summary>
        private readonly ManualResetEvent _endOfRequest;

        /// <summary>
        /// The base class's writer is TextWriter.Null because the Send overrides below capture all
        /// output themselves.
        /// </summary>
        public AspxWorkerRequest(AspxRequest request)
            : base(request.Page, request.Query, TextWriter.Null)
        {
            this._request = request;
            this._response = new AspxResponse();
            this._body = new MemoryStream();
            this._endOfRequest = new ManualResetEvent(false);
        }

        /// <summary>
        /// HttpRuntime.ProcessRequest is asynchronous: wait for EndOfRequest.
        /// </summary>
        public AspxResponse WaitForEndOfRequest()
        {
            // Reading the body before this point could miss output the runtime is still writing.
            this._endOfRequest.WaitOne();
            this._response.Body = this._body.ToArray();
            return this._response;
        }

        #region Request
        public override string GetHttpVerbName()
        {
            return this._request.HttpMethod;
        }

        public override string GetRawUrl()
        {
            return this._request.RawUrl;
        }

        // SimpleWorkerRequest takes what follows the first '/' of the page as path info: the whole page is the file.
        public override string GetUriPath()
        {
            // For example, Page "sub/a.aspx" gives "/sub/a.aspx".
            return "/" + this._request.Page;
        }

        public override string GetFilePath()
        {
            return "/" + this._request.Page;
        }

        public override string GetPathInfo()
        {
            return string.Empty;
        }

        public override string GetFilePathTranslated()
        {
            // Maps the '/'-separated page onto the site folder, e.g. "sub/a.aspx" under C:\site\
            // becomes C:\site\sub\a.aspx on Windows.
            return Path.Combine(HttpRuntime.AppDomainAppPath, this._request.Page.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            // Known headers are looked up by their standard name, so one collection serves both
            // known and unknown lookups.
            return this._request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return this._request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            // Only headers with no known index are listed, so known headers are not reported
            // twice.
            return this._request.Headers.AllKeys
                .Where(a => GetKnownRequestHeaderIndex(a) < 0)
                .Select(a => new[] { a, this._request.Headers[a] })
                .ToArray();
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return this._request.Body;
        }

        public override int GetPreloadedEntityBodyLength()
        {
            return this._request.Body.Length;
        }

        public override int GetTotalEntityBodyLength()
        {
            return this._request.Body.Length;
        }

        public override bool IsEntireEntityBodyIsPreloaded()
        {
            // The whole body came in with the request, so ReadEntityBody has nothing more to give
            // and returns 0.
            return true;
        }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return 0;
        }

        public override string GetRemoteAddress()
        {
            // Splits at the last ':' so an IPv6 endpoint such as "[::1]:5000" keeps "[::1]" as its
            // address.
            return this._request.RemoteEndPoint.Substring(0, this._request.RemoteEndPoint.LastIndexOf(':'));
        }

        public override int GetRemotePort()
        {
            return int.Parse(this._request.RemoteEndPoint.Substring(this._request.RemoteEndPoint.LastIndexOf(':') + 1));
        }

        public override string GetLocalAddress()
        {
            return this._request.LocalAddress;
        }

        public override int GetLocalPort()
        {
            return this._request.LocalPort;
        }
        #endregion Request

        #region Response
        public override void SendStatus(int statusCode, string statusDescription)
        {
            this._response.StatusCode = statusCode;
            this._response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            // Known headers are turned into their names so all headers end up in one ordered list
            // of name/value pairs.
            this.SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // Repeated names are kept as separate entries, such as several Set-Cookie headers.
            this._response.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            this._body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            // FileShare.ReadWrite lets the file be read even while another handle has it open for
            // writing.
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                this.SendResponseFromStream(stream, offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            // ownsHandle is false, so disposing the stream leaves the caller's handle open.
            using (FileStream stream = new FileStream(new SafeFileHandle(handle, false), FileAccess.Read))
            {
                this.SendResponseFromStream(stream, offset, length);
            }
        }

        private void SendResponseFromStream(Stream stream, long offset, long length)
        {
            // A negative length means "to the end": for a 1000-byte file at offset 200, 800 bytes
            // are sent.
            if (length < 0)
            {
                length = stream.Length - offset;
            }

            stream.Seek(offset, SeekOrigin.Begin);
            // The whole range is buffered in one array before it is written.
            byte[] buffers = new byte[length];
            int read = 0;
            int count;
            // Read may return fewer bytes than asked, so the loop goes on until the range is full
            // or the stream ends; only the bytes actually read are written.
            while (read < length && (count = stream.Read(buffers, read, (int)length - read)) > 0)
            {
                read += count;
            }

            this._body.Write(buffers, 0, read);
        }

        /// <summary>
        /// Nothing to flush: output stays in memory until WaitForEndOfRequest collects it.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            // Releases the thread blocked in WaitForEndOfRequest.
            this._endOfRequest.Set();
        }
        #endregion Response
    }
}
