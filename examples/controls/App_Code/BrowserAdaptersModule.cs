using System.Web;
using System.Web.Configuration;

/// <summary>
/// Mono's default browser capabilities provider keeps only the capabilities of App_Browsers/*.browser and drops
/// their control adapters: this module hands the pages the capabilities as the .browser files give them, adapters included.
/// </summary>
public class BrowserAdaptersModule : IHttpModule
{
    private class Provider : HttpCapabilitiesProvider
    {
        public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
        {
            return (HttpBrowserCapabilities)HttpCapabilitiesBase.GetConfigCapabilities(null, request);
        }
    }

    public void Init(HttpApplication context)
    {
        HttpCapabilitiesBase.BrowserCapabilitiesProvider = new Provider();
    }

    public void Dispose()
    {
    }
}
