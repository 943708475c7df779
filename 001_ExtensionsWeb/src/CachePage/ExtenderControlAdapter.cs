/*
 * Changes how an ExtenderControl renders on pages that the page-state adapter counts as extension
 * pages. Render walks up the control tree to the nearest custom UserControl that asks for extender
 * script suppression. If that control says so for this extender, the extender is first pointed at
 * a freshly built ScriptManager. The switch goes through reflection into non-public framework
 * members, registering the extender and its target in the new manager's extender collection. Every
 * path ends in base rendering.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;


namespace CachePage
{
 [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
 public class ExtenderControlAdapter : System.Web.UI.Adapters.ControlAdapter
 {
  protected override void Render(HtmlTextWriter writer)
  {
   bool suppresscheck = false;
   Extensions.Web.UI.UserControl SuppressControl = null;
   // Only this library's page adapter can mark an extension page; with any other adapter
   // suppresscheck stays false and rendering is unchanged.
   if (Page.PageAdapter is PageStateAdapter)
   {
    PageStateAdapter cachePageAdapter = (PageStateAdapter)Page.PageAdapter;
    if (cachePageAdapter.IsExtensionsPage)
    {
     suppresscheck = GetUserControlSuppressRegister(out SuppressControl);
    }
   }

   if (!suppresscheck)
   {
    base.Render(writer);
   }
   else
   {
    ExtenderControl extenderControl = (ExtenderControl)Control;
    if (SuppressControl.SuppressExtenderControlScriptDescriptors(extenderControl))
    {
     ExtenderOverlayScriptManager(extenderControl);
     base.Render(writer);
    }
    else
    {
     base.Render(writer);
    }
   }
  }

  private bool GetUserControlSuppressRegister(out Extensions.Web.UI.UserControl SuppressControl)
  {
   // Starts at the direct parent and stops before the topmost control, whose Parent is null, so
   // the root itself is never tested. The nearest matching ancestor wins, and the control must
   // have a parent.
   for (System.Web.UI.Control OverParent = Control.Parent; OverParent.Parent != null; OverParent = OverParent.Parent)
   {
    if (OverParent is Extensions.Web.UI.UserControl)
    {
     if (((Extensions.Web.UI.UserControl)OverParent).SuppressExtenderControlScript)
     {
      SuppressControl = (Extensions.Web.UI.UserControl)OverParent;

      return true;
     }
    }
   }

   SuppressControl = null;

   return false;
  }

  private void ExtenderOverlayScriptManager(ExtenderControl targetControl)
  {
   ScriptManager scriptManager = new ScriptManager();

   //设置 ExtenderControl.ScriptManager
   FieldInfo FIScriptManager = typeof(ExtenderControl).GetField("_scriptManager", BindingFlags.Instance | BindingFlags.NonPublic);
   FIScriptManager.SetValue(targetControl, scriptManager);

   //获取 _scriptManager.ScriptControlManager
   PropertyInfo PIScriptControlManager = typeof(ScriptManager).GetProperty("ScriptControlManager", BindingFlags.Instance | BindingFlags.NonPublic);
   object ScriptControlManager = PIScriptControlManager.GetValue(scriptManager, null);

   //获取 ScriptControlManager.ExtenderControls
   PropertyInfo PIExtenderControls = ScriptControlManager.GetType().GetProperty("ExtenderControls", BindingFlags.Instance | BindingFlags.NonPublic);
   object extenderControls = PIExtenderControls.GetValue(ScriptControlManager, null);

   List<System.Web.UI.Control> extenderValues = new List<System.Web.UI.Control>();

   //获取被扩展的控件 targetcontrol 
   System.Web.UI.Control control = targetControl.FindControl(targetControl.TargetControlID);

   extenderValues.Add(control);

   //ExtenderControls.Add
   FieldInfo FIExtenderControls = ScriptControlManager.GetType().GetField("_extenderControls", BindingFlags.Instance | BindingFlags.NonPublic);
   object _ExtenderControls = FIExtenderControls.GetValue(ScriptControlManager);
   FieldInfo FIDictionary = _ExtenderControls.GetType().GetField("_dictionary", BindingFlags.Instance | BindingFlags.NonPublic);
   FieldInfo FIKeys = _ExtenderControls.GetType().GetField("_keys", BindingFlags.Instance | BindingFlags.NonPublic);
   FieldInfo FIValues = _ExtenderControls.GetType().GetField("_values", BindingFlags.Instance | BindingFlags.NonPublic);

   // The dictionary and the parallel key and value lists are updated together so they stay in
   // step. The dictionary Add throws if this extender is already registered.
   Dictionary<System.Web.UI.IExtenderControl, List<System.Web.UI.Control>> _dictionary = (Dictionary<System.Web.UI.IExtenderControl, List<System.Web.UI.Control>>)FIDictionary.GetValue(_ExtenderControls);
   List<System.Web.UI.IExtenderControl> _keys = (List<System.Web.UI.IExtenderControl>)FIKeys.GetValue(_ExtenderControls);
   List<List<System.Web.UI.Control>> _values = (List<List<System.Web.UI.Control>>)FIValues.GetValue(_ExtenderControls);

   _dictionary.Add(targetControl, extenderValues);
   _keys.Add(targetControl);
   _values.Add(extenderValues);
  }
 }
}
