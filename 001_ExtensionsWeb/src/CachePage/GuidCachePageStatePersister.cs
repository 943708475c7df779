/*
 * Keeps a page's view state and control state in the server cache and sends only a GUID to the
 * client in the __VIEWSTATEGUID hidden field. Save stores both states as one Pair under
 * "ViewState_" plus the GUID with a sliding expiry, and Load reads the same key back on the next
 * postback.
 */
using System;
using System.Web.UI;

namespace CachePage
{
 public class GuidCachePageStatePersister : PageStatePersister   
 {
  private System.TimeSpan _cacheTimeout;
  private string _pageGuidKey;

  public GuidCachePageStatePersister(System.Web.UI.Page page, string pageGuidKey, System.TimeSpan cacheTimeout) : base(page)
  {
   _pageGuidKey = pageGuidKey;
   _cacheTimeout = cacheTimeout;
  }

  public override void Load()
  {
   object cacheState = GetCacheState("ViewState_" + GetViewStateGuidKey());
   if (cacheState != null)
   {
    System.Web.UI.Pair vsPair = (System.Web.UI.Pair)cacheState;
    ViewState = vsPair.First;
    ControlState = vsPair.Second;
   }
  }

  protected virtual object GetCacheState(string key)
  {
   return Page.Cache.Get(key);
  }

  public override void Save()
  {
   string viewStateGuidKey = GetViewStateGuidKey();
   if (ViewState != null || ControlState != null)
   {
    Pair vsPair = new Pair();
    vsPair.First = ViewState;
    vsPair.Second = ControlState;

    InsertCacheState("ViewState_" + viewStateGuidKey, vsPair, _cacheTimeout);
   }
   // Registered even when nothing was stored, so the next postback carries the same key.
   Page.ClientScript.RegisterHiddenField("__VIEWSTATEGUID", viewStateGuidKey);
  }

  protected virtual void InsertCacheState(string key, object value, System.TimeSpan cacheTimeout)
  {
   Page.Cache.Insert(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, cacheTimeout);
  }

  private string GetViewStateGuidKey()
  {
   string pageStateGuid = Page.Request.Form["__VIEWSTATEGUID"];
   Guid guidValue;
   // A posted GUID wins. With none posted, the constructor's key is used (it must parse as a
   // GUID), or else a new one is made. A posted value that does not parse also gets a new GUID.
   if (string.IsNullOrEmpty(pageStateGuid))
   {
    if (!string.IsNullOrEmpty(_pageGuidKey))
    {
     guidValue = Guid.Parse(_pageGuidKey);
    }
    else
    {
     guidValue = Guid.NewGuid();
    }
   }
   else if (!Guid.TryParse(pageStateGuid, out guidValue))
   {
    guidValue = Guid.NewGuid();
   }

   return guidValue.ToString();
  }
 }
}
