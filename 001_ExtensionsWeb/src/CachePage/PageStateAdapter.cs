/*
 * Decides per request whether a page uses the GUID-keyed cache state persister, and whether its
 * update panels should drop child triggers. A page qualifies when the form already posts
 * __VIEWSTATEGUID, or when its app-relative path starts with a configured add path and with none
 * of the remove paths. Both answers are cached per path in the ASP.NET cache with a dependency on
 * web.config. CacheUtility<T> is the get-or-compute wrapper over that cache, used here and by the
 * configuration section.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace CachePage
{
 public class PageStateAdapter : System.Web.UI.Adapters.PageAdapter
 {
  /// <summary>
  /// Passed to the persister as the GUID key to use when none is posted; null until assigned.
  /// </summary>
  private string _defaultGuidKey;

  internal bool IsExtensionsPage
  {
   get
   {
    return CachePageAdapterCheckpoint();
   }
  }

  internal bool IsUpdateTriggers
  {
   get
   {
    return CachePageAdapterUpdateTriggers();
   }
  }

  internal string DefaultGuidKey
  {
   get
   {
    return _defaultGuidKey;
   }
   set
   {
    _defaultGuidKey = value;
   }
  }

  public override System.Web.UI.PageStatePersister GetStatePersister()
  {
   if (CachePageAdapterCheckpoint())
   {
    return new GuidCachePageStatePersister(this.Page, _defaultGuidKey, ExtensionsConfigSection.CacheTimeout);
   }
   else
   {
    return base.GetStatePersister();
   }
  }

  private bool CachePageAdapterCheckpoint()
  {
   // A posted GUID means the page was rendered with the cache persister, so it keeps that
   // persister even if the configuration no longer matches this path.
   if (this.Page.Request.Form["__VIEWSTATEGUID"] != null)
   {
    return true;
   }
   else
   {
    string path = this.Page.Request.AppRelativeCurrentExecutionFilePath;
    // The bare path is the cache key, for example "~/Admin/Edit.aspx", stored with a dependency on
    // web.config.
    return CacheUtility<bool>.GetByContext(path, ExtensionsConfigSection.ConfigPath,
     new CacheUtility<bool>.NullCase(GetNullCachePageAdapterCheckpoint));
   }
  }

  private bool CachePageAdapterUpdateTriggers()
  {
   string path = this.Page.Request.AppRelativeCurrentExecutionFilePath;
   // The suffix keeps this entry apart from the checkpoint entry cached under the bare path. The
   // callback receives the suffixed key, which prefix matching still handles for any configured
   // path no longer than the file path.
   return CacheUtility<bool>.GetByContext(path + " :updateTriggers", ExtensionsConfigSection.ConfigPath,
    new CacheUtility<bool>.NullCase(GetNullCachePageAdapterUpdateTriggers));
  }

  private bool GetNullCachePageAdapterCheckpoint(string key)
  {
   string path = key;
   if (ExtensionsConfigSection.HasExtensionsConfigSection)
   {
    bool result = false;
    foreach (string addPath in ExtensionsConfigSection.GetCachePageAdapterAddPath())
    {
     // Paths are compared as case-sensitive prefixes after a leading "~". Add path "/Admin/"
     // matches "~/Admin/Edit.aspx", and a remove path "/Admin/Edit" then turns the result back to
     // false.
     if (path.StartsWith("~" + addPath))
     {
      result = true;
      break;
     }
    }

    if (result)
    {
     foreach (string removePath in ExtensionsConfigSection.GetCachePageAdapterRemovePath())
     {
      if (path.StartsWith("~" + removePath))
      {
       result = false;
       break;
      }
     }
    }

    return result;
   }
   else
   {
    return false;
   }
  }

  private bool GetNullCachePageAdapterUpdateTriggers(string key)
  {
   string path = key;

   if (ExtensionsConfigSection.HasExtensionsConfigSection)
   {
    bool result = false;
    foreach (string updatePath in ExtensionsConfigSection.GetCachePageAdapterUpdateTriggersPath())
    {
     if (path.StartsWith("~" + updatePath))
     {
      result = true;
      break;
     }
    }

    return result;
   }
   else
   {
    return false;
   }
  }
 }

 internal class CacheUtility<T>
 {
  private System.Web.Caching.Cache _cache;

  public CacheUtility(System.Web.Caching.Cache cache)
  {
   _cache = cache;
  }

  public void Insert(string key, T value, TimeSpan continueTime)
  {
   // A null value removes the key instead of inserting it, since the cache does not accept nulls;
   // the expiry is sliding.
   if (value != null)
   {
    _cache.Insert(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, continueTime);
   }
   else
   {
    _cache.Remove(key);
   }
  }

  public void Insert(string key, T value, string dependencyPath)
  {
   if (value != null)
   {
    _cache.Insert(key, value, new System.Web.Caching.CacheDependency(dependencyPath));
   }
   else
   {
    _cache.Remove(key);
   }
  }

  public T Get(string key, TimeSpan continueTime, NullCase isnull)
  {
   object result = _cache.Get(key);
   // On a miss the callback computes the value and it is cached. If the callback returns null, the
   // key is only removed, so the next call computes again. For a reference type T, a miss with no
   // callback returns null.
   if (result == null && isnull != null)
   {
    result = isnull(key);
    this.Insert(key, (T)result, continueTime);
   }

   return (T)result;
  }

  public T Get(string key, string dependencyPath, NullCase isnull)
  {
   object result = _cache.Get(key);
   if (result == null && isnull != null)
   {
    result = isnull(key);
    this.Insert(key, (T)result, dependencyPath);
   }

   return (T)result;
  }


  public static void Insert(System.Web.Caching.Cache cache, string key, T value, TimeSpan continueTime)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(cache);
   cacheUtility.Insert(key, value, continueTime);
  }

  public static void Insert(System.Web.Caching.Cache cache, string key, T value, string dependencyPath)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(cache);
   cacheUtility.Insert(key, value, dependencyPath);
  }

  public static T Get(System.Web.Caching.Cache cache, string key, TimeSpan continueTime, NullCase isnull)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(cache);
   return cacheUtility.Get(key, continueTime, isnull);
  }

  public static T Get(System.Web.Caching.Cache cache, string key, string dependencyPath, NullCase isnull)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(cache);
   return cacheUtility.Get(key, dependencyPath, isnull);
  }


  public static void InsertByContext(string key, T value, TimeSpan continueTime)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(System.Web.HttpContext.Current.Cache);
   cacheUtility.Insert(key, value, continueTime);
  }

  public static void InsertByContext(string key, T value, string dependencyPath)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(System.Web.HttpContext.Current.Cache);
   cacheUtility.Insert(key, value, dependencyPath);
  }

  public static T GetByContext(string key, TimeSpan continueTime, NullCase isnull)
  {
   // Uses the current request's cache, so these helpers need an HttpContext.
   CacheUtility<T> cacheUtility = new CacheUtility<T>(System.Web.HttpContext.Current.Cache);
   return cacheUtility.Get(key, continueTime, isnull);
  }

  public static T GetByContext(string key, string dependencyPath, NullCase isnull)
  {
   CacheUtility<T> cacheUtility = new CacheUtility<T>(System.Web.HttpContext.Current.Cache);
   return cacheUtility.Get(key, dependencyPath, isnull);
  }

  internal delegate T NullCase(string key);
 }
}
