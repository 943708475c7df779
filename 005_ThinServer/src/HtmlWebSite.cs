/*
 * Serves files as they are: a missing path gets a fixed UTF-8 404 page, and any other path is
 * streamed to the response with a content type chosen by MimeMapping from its extension.
 */
using System.IO;
using System.Text;
using System.Web;
using ThinServer.Common;
using ThinServer.Net;

namespace ThinServer
{
    /// <summary>
    /// A static HTML site: files are sent as they are (DefaultFile "index.html").
    /// </summary>
    public class HtmlWebSite : WebSiteBase
    {
        internal HtmlWebSite()
        {
            this.DefaultFile = "index.html";
        }

        protected override void ProcessRequest(HttpThinContext context, string path)
        {
            HttpThinResponse response = context.Response;
            if (!this.FileExists(path))
            {
                response.StatusCode = 404;
                response.ContentType = "text/html; charset=utf-8";
                byte[] buffers = Encoding.UTF8.GetBytes("<html><body><h1>404 Not Found</h1></body></html>");
                response.OutputStream.Write(buffers, 0, buffers.Length);
                return;
            }

            // For example, "css/site.css" maps to "text/css".
            response.ContentType = MimeMapping.GetMimeMapping(path);
            // The stream is disposed once its content has been copied, which releases the file.
            using (Stream stream = this.OpenFile(path))
            {
                response.OutputStream.Fill(stream);
            }
        }
    }
}
