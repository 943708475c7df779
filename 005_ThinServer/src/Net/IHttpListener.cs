/*
 * Contract for a disposable HTTP listener that starts and stops on a URL and raises RequestProcess
 * with an HttpThinContext.
 */
using System;

namespace ThinServer.Net
{
    public delegate void ProcessHttpContextRequest(HttpThinContext context);

    public interface IHttpListener : IDisposable
    {
        event ProcessHttpContextRequest RequestProcess;
        string Url { get; set; }
        bool IsListening { get; }
        void Start();
        void Stop();
    }
}
