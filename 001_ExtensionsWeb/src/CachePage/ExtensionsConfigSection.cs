/*
 * Reads the custom "extensions" configuration section and serves its settings to the rest of the
 * library through static accessors. DeserializeSection parses the raw XML itself. Inside a web
 * request it fills the cache timeout, the application assembly name and the add, remove, script,
 * update-trigger and disabled-view-model path lists; outside a request it fills only the
 * disabled-view-model list. Most static accessors read through the ASP.NET cache under a fixed key
 * with a file dependency on the site's web.config. On a miss they load the section and return its
 * field, or a built-in default when the section is absent.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using System.Reflection;
using System.Web;

namespace CachePage
{
 public class ExtensionsConfigSection : ConfigurationSection
 {
  /// <summary>
  /// Used when no Timeout attribute is given; a Timeout value that does not parse also resets it to
  /// 40 minutes.
  /// </summary>
  private TimeSpan cacheTimeout = TimeSpan.FromMinutes(40);
  private string appAssembly = "App_Code";
  
  /// <summary>
  /// These four lists are created only when the section is built during a web request and stay null
  /// otherwise; the deserializer fills them under the same condition.
  /// </summary>
  private List<string> CachePageAdapterAddPath;
  private List<string> CachePageAdapterRemovePath;
  private List<string> CachePageScriptAddPath;
  private List<string> CachePageAdapterUpdateTriggersPath;
  private List<string> CachePageDisabledViewModelMakerPath;
 
  public ExtensionsConfigSection()
  {
   if (HasHttpContext)
   {
    CachePageAdapterAddPath = new List<string>();
    CachePageAdapterRemovePath = new List<string>();
    CachePageScriptAddPath = new List<string>();
    CachePageAdapterUpdateTriggersPath = new List<string>();
   }

   CachePageDisabledViewModelMakerPath = new List<string>();
  }

  protected override void DeserializeSection(XmlReader reader)
  {
   XmlReaderSettings settings = new XmlReaderSettings();
   settings.IgnoreComments = true;
   // Wrapping the reader drops XML comments so they do not show up among the child nodes walked
   // below.
   XmlReader newReader = XmlReader.Create(reader, settings);

   XmlDocument xmlDocument = new XmlDocument();
   xmlDocument.Load(newReader);

   if (HasHttpContext)
   {
    XmlElement cachePageElement = xmlDocument.DocumentElement["cachePageAdapter"];
    if (cachePageElement != null)
    {
     GetCachePageAdapterList(cachePageElement);
    }

    cachePageElement = xmlDocument.DocumentElement["cachePageScript"];
    if (cachePageElement != null)
    {
     GetCachePageScriptList(cachePageElement);
    }
   }
   else
   {
    // Without a request only the disabled-view-model entries are read, since the web-only lists
    // were never created.
    XmlElement cachePageElement = xmlDocument.DocumentElement["cachePageAdapter"];
    if (cachePageElement != null)
    {
     GetCachePageViewModelList(cachePageElement);
    }
   }
  }

  private void GetCachePageAdapterList(XmlElement xmlElement)
  {
   int timeout;
   if (xmlElement.Attributes["Timeout"] != null)
   {
    // Timeout is in minutes: Timeout="20" gives 20 minutes, Timeout="abc" gives 40, and no
    // attribute keeps the initializer's 40.
    if (int.TryParse(xmlElement.Attributes["Timeout"].InnerText, out timeout))
    {
     this.cacheTimeout = TimeSpan.FromMinutes(timeout);
    }
    else
    {
     this.cacheTimeout = TimeSpan.FromMinutes(40);
    }
   }

   if (xmlElement.Attributes["appAssembly"] != null)
   {
    // The name is kept only if Assembly.Load succeeds; any load failure is swallowed and
    // "App_Code" stays.
    try
    {
     Assembly.Load(xmlElement.Attributes["appAssembly"].InnerText);
     this.appAssembly = xmlElement.Attributes["appAssembly"].InnerText;
    }
    catch { }
   }

   bool temp;
   // Children without a path attribute are ignored, and element names other than add or remove are
   // skipped.
   foreach (XmlNode node in xmlElement.ChildNodes)
   {
    if (node.Attributes["path"] != null)
    {
     if (node.Name == "add")
     {
      this.CachePageAdapterAddPath.Add(node.Attributes["path"].InnerText);
      // Only an explicit false puts the path in this list; "true", a missing attribute or an
      // unparsable value leave it out. The disabledViewModelMaker check below follows the same
      // rule.
      if (node.Attributes["updateTriggers"] != null
       && bool.TryParse(node.Attributes["updateTriggers"].InnerText, out temp) && !temp)
      {
       this.CachePageAdapterUpdateTriggersPath.Add(node.Attributes["path"].InnerText);
      }
      if (node.Attributes["disabledViewModelMaker"] != null
       && bool.TryParse(node.Attributes["disabledViewModelMaker"].InnerText, out temp) && !temp)
      {
       this.CachePageDisabledViewModelMakerPath.Add(node.Attributes["path"].InnerText);
      }     
     }
     else if (node.Name == "remove")
     {
      this.CachePageAdapterRemovePath.Add(node.Attributes["path"].InnerText);
     }
    }
   }
  }

  private void GetCachePageViewModelList(XmlElement xmlElement)
  {
   bool temp;
   foreach (XmlNode node in xmlElement.ChildNodes)
   {
    if (node.Attributes["path"] != null)
    {
     if (node.Name == "add")
     {
      if (node.Attributes["disabledViewModelMaker"] != null
       && bool.TryParse(node.Attributes["disabledViewModelMaker"].InnerText, out temp) && !temp)
      {
       this.CachePageDisabledViewModelMakerPath.Add(node.Attributes["path"].InnerText);
      }
     }
    }
   }
  }

  private void GetCachePageScriptList(XmlElement xmlElement)
  {
   foreach (XmlNode node in xmlElement.ChildNodes)
   {
    if (node.Attributes["path"] != null)
    {
     if (node.Name == "add")
     {
      this.CachePageScriptAddPath.Add(node.Attributes["path"].InnerText);
     }
    }
   }
  }

  internal static string ConfigPath
  {
   get
   {
    // The mapped path of ~/web.config is computed once and kept in application state. It serves as
    // the file dependency for the cached settings, so editing web.config evicts them. It needs
    // HttpContext.Current.
    object result = HttpContext.Current.Application["Extensions_ConfigPath"];
    if (result == null)
    {
     result = HttpContext.Current.Server.MapPath("~/web.config");
     HttpContext.Current.Application["Extensions_ConfigPath"] = result;
    }

    return result.ToString();
   }
  }

  internal static bool HasHttpContext
  {
   get
   {
    return HttpContext.Current != null;
   }
  }

  internal static bool HasExtensionsConfigSection
  {
   get
   {
    // Cached as a boxed bool, so a false result is stored too, and the section lookup is not
    // repeated until web.config changes.
    return CacheUtility<bool>.GetByContext("Extensions_ConfigSection", ConfigPath,
     new CacheUtility<bool>.NullCase(GetNullHasExtensionsConfigSection));
   }
  }

  internal static string AppAssembly
  {
   get
   {
    return CacheUtility<string>.GetByContext("Extensions_AppAssembly", ConfigPath,
     new CacheUtility<string>.NullCase(GetNullAppAssembly));
   }
  }

  internal static TimeSpan CacheTimeout
  {
   get
   {
    return CacheUtility<TimeSpan>.GetByContext("Extensions_CacheTimeout", ConfigPath,
     new CacheUtility<TimeSpan>.NullCase(GetNullCacheTimeout));
   }
  }

  private static bool GetNullHasExtensionsConfigSection(string key)
  {
   return System.Configuration.ConfigurationManager.GetSection("extensions") != null; 
  }

  private static string GetNullAppAssembly(string key)
  {
   // Missing sections fall back to the same defaults as the field initializers: "App_Code" here,
   // 40 minutes for the timeout, and a new empty list for each path accessor.
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.appAssembly;
   }
   else
   {
    return "App_Code";
   }
  }

  private static TimeSpan GetNullCacheTimeout(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.cacheTimeout;
   }
   else
   {
    return TimeSpan.FromMinutes(40);
   }
  }

  internal static List<string> GetCachePageAdapterAddPath()
  {
   return CacheUtility<List<string>>.GetByContext("Extensions_CachePageAdapterAddPath", ConfigPath,
    new CacheUtility<List<string>>.NullCase(GetNullCachePageAdapterAddPath));
  }

  internal static List<string> GetNullCachePageAdapterAddPath(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    // Returns the section's own list, not a copy; the cache then holds that same reference.
    return cachePage.CachePageAdapterAddPath;
   }
   else
   {
    return new List<string>();
   }
  }

  internal static List<string> GetCachePageAdapterRemovePath()
  {
   return CacheUtility<List<string>>.GetByContext("Extensions_CachePageAdapterRemovePath", ConfigPath,
    new CacheUtility<List<string>>.NullCase(GetNullCachePageAdapterRemovePath));
  }

  internal static List<string> GetNullCachePageAdapterRemovePath(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.CachePageAdapterRemovePath;
   }
   else
   {
    return new List<string>();
   }
  }

  internal static List<string> GetCachePageScriptList()
  {
   return CacheUtility<List<string>>.GetByContext("Extensions_CachePageScriptList", ConfigPath,
    new CacheUtility<List<string>>.NullCase(GetNullCachePageScriptList));
  }

  internal static List<string> GetNullCachePageScriptList(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.CachePageScriptAddPath;
   }
   else
   {
    return new List<string>();
   }
  }

  internal static List<string> GetCachePageAdapterUpdateTriggersPath()
  {
   return CacheUtility<List<string>>.GetByContext("Extensions_CachePageAdapterUpdateTriggersPath", ConfigPath,
    new CacheUtility<List<string>>.NullCase(GetNullCachePageAdapterUpdateTriggersPath));
  }

  internal static List<string> GetNullCachePageAdapterUpdateTriggersPath(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.CachePageAdapterUpdateTriggersPath;
   }
   else
   {
    return new List<string>();
   }
  }

  internal static List<string> GetCachePageDisabledViewModelMakerPath()
  {
   // The cache and ConfigPath both need a request, so outside one the section is read directly on
   // every call, giving an empty list when it is absent.
   if (HasHttpContext)
   {
    return CacheUtility<List<string>>.GetByContext("Extensions_CachePageDisabledViewModelMakerPath", ConfigPath,
    new CacheUtility<List<string>>.NullCase(GetNullCachePageDisabledViewModelMakerPath));
   }
   else
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage != null ? cachePage.CachePageDisabledViewModelMakerPath : new List<string>();
   }
  }

  internal static List<string> GetNullCachePageDisabledViewModelMakerPath(string key)
  {
   if (HasExtensionsConfigSection)
   {
    ExtensionsConfigSection cachePage = (ExtensionsConfigSection)System.Configuration.ConfigurationManager.GetSection("extensions");
    return cachePage.CachePageDisabledViewModelMakerPath;
   }
   else
   {
    return new List<string>();
   }
  }

  
 }
}
