/*
 * Adjusts UpdatePanel behavior on extension pages: on update-trigger paths, conditional panels
 * stop treating their children as triggers, and this is set in OnInit before base initialization.
 */
using System;
using System.Web.UI;

namespace CachePage
{
 public class UpdatePanelAdapter : System.Web.UI.Adapters.ControlAdapter
 {
  protected override void OnInit(EventArgs e)
  {
   if (Page.PageAdapter is PageStateAdapter)
   {
    PageStateAdapter CachePageAdapter = (PageStateAdapter)Page.PageAdapter;

    if (CachePageAdapter.IsExtensionsPage
     && CachePageAdapter.IsUpdateTriggers)
    {
     UpdatePanel updatePanel = (UpdatePanel)Control;

     if (updatePanel.UpdateMode == System.Web.UI.UpdatePanelUpdateMode.Conditional)
     {
      updatePanel.ChildrenAsTriggers = false;
     }
    }
   }

   base.OnInit(e);
  }

  protected override void OnUnload(EventArgs e)
  {
   try
   {
    base.OnUnload(e);
   }
   catch (ArgumentException argumentException)
   {
    // Only an ArgumentException naming the updatePanel parameter is swallowed; every other
    // exception propagates.
    if (argumentException.ParamName != "updatePanel")
    {
     throw;
    }
   }
  }
 }
}
