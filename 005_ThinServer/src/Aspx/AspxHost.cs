using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Caching;

namespace ThinServer.Aspx
{
    /// <summary>
    /// A request handed into the site's AppDomain.
    /// </summary>
    [Serializable]
    internal class AspxRequest
    {
        /// <summary>
        /// Headers and Body must be non-null, and RemoteEndPoint must end in ":port", because the
        /// worker request reads them unchecked.
        /// </summary>
        public string HttpMethod;
        public string RawUrl;
        public string Page;
        public string Query;
        public NameValueCollection Headers;
        public byte[] Body;
        public string RemoteEndPoint;
        public string LocalAddress;
        public int LocalPort;
    }

    /// <summary>
    /// What ASP.NET answered, handed back out of the site's AppDomain.
    /// </summary>
    [Serializable]
    internal class AspxResponse
    {
        /// <summary>
        /// Stays 200 when ASP.NET never calls SendStatus.
        /// </summary>
        public int StatusCode = 200;
        public string StatusDescription;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>
    /// Lives in the site's AppDomain (made by ApplicationHost.CreateApplicationHost) and runs its requests.
    /// </summary>
    internal class AspxHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remote object alive until its AppDomain unloads; otherwise an
            // idle proxy would expire.
            return null;
        }

        public AspxResponse ProcessRequest(AspxRequest request)
        {
            AspxWorkerRequest workerRequest = new AspxWorkerRequest(request);
            HttpRuntime.ProcessRequest(workerRequest);
            // Blocks the caller until ASP.NET signals EndOfRequest.
            return workerRequest.WaitForEndOfRequest();
        }

        /// <summary>
        /// Put an object into the site's HttpRuntime.Cache (null removes it).
        /// </summary>
        public void SetCacheItem(string key, object value)
        {
            if (value == null)
            {
                HttpRuntime.Cache.Remove(key);
            }
            else
            {
                // With no expiry and NotRemovable, the item survives memory pressure and stays
                // until removed or the domain unloads.
                HttpRuntime.Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.NotRemovable, null);
            }
        }

        /// <summary>
        /// The site's AppDomain, for the caller to unload (unloading it from inside aborts the calling thread).
        /// </summary>
        public AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }
    }
}
