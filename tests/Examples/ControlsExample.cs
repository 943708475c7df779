using System;
using System.IO;
using SyleZo.Tests.App;
using ThinServer;

namespace SyleZo.Tests.Examples
{
    /// <summary>
    /// The controls example (build/examples/controls) served by ThinServer on 127.0.0.1 from a temp copy, as its README command does.
    /// </summary>
    public sealed class ControlsExample : IDisposable
    {
        /// <summary>
        /// This is a class fixture, so every test in ControlsTests shares this one copy and server.
        /// </summary>
        private readonly string _site = Path.Combine(Path.GetTempPath(), "SyleZoControlsExample-" + Guid.NewGuid().ToString("N"));
        private readonly AspxWebSite _web;

        public ControlsExample()
        {
            UiClient.CopySite(_site, "examples/controls");
            int port = Ports.Free();
            _web = ThinServerUtility.CreateServices<AspxWebSite>(_site, "127.0.0.1", port);
            // A port that is taken by the time Start runs makes Start fail; the port is named in
            // the exception.
            if (!_web.Start())
            {
                throw new InvalidOperationException("port " + port + " is in use");
            }
        }

        /// <summary>A new browser on the example's page; it names itself, as App_Browsers/*.browser only match a user agent.</summary>
        public UiClient Browser()
        {
            return new UiClient(_web.Url, "Mozilla/5.0");
        }

        public void Dispose()
        {
            _web.Dispose();
            Directory.Delete(_site, true);
        }
    }
}
