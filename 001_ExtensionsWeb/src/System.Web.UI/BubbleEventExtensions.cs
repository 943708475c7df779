/*
 * Extension methods for raising and inspecting command events through ASP.NET event bubbling. The
 * control's non-public RaiseBubbleEvent is bound once into a static delegate that takes the
 * control as its first argument. Each raise call sends a CommandEventArgs, with the control as
 * source, up to its parents.
 */
using System;
using System.Web.UI;
using Extensions.Linq;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace System.Web.UI
{
 public static class BubbleEventExtensions
 {
  private delegate void RaiseBubbleEventExtension(System.Web.UI.Control control, object source, EventArgs args);
  [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2#")]
  private static RaiseBubbleEventExtension RaiseBubbleEventExtensionMethod = new ComponentOperator().ConvertToExtensionMethod<System.Web.UI.Control, RaiseBubbleEventExtension>(
   "RaiseBubbleEvent", new Type[] { typeof(object), typeof(EventArgs) },
   BindingFlags.NonPublic | BindingFlags.Instance);

  public static void RaiseBubbleEventCommand(this System.Web.UI.Control control, string command)
  {
   // This overload sends a null command argument.
   RaiseBubbleEventExtensionMethod(control, control, new System.Web.UI.WebControls.CommandEventArgs(command, null));
  }

  public static void RaiseBubbleEventCommand(this System.Web.UI.Control control, string command, object argument)
  {
   RaiseBubbleEventExtensionMethod(control, control, new System.Web.UI.WebControls.CommandEventArgs(command, argument));
  }

  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
  public static bool IsCommand(this EventArgs args, string commandName)
  {
   // True only for a CommandEventArgs whose name equals commandName exactly, compared
   // case-sensitively; any other argument type, including null, gives false.
   if (args is System.Web.UI.WebControls.CommandEventArgs)
   {
    System.Web.UI.WebControls.CommandEventArgs commandArgs = (System.Web.UI.WebControls.CommandEventArgs)args;
    if (commandArgs.CommandName == commandName)
    {
     return true;
    }
   }

   return false;
  }

  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
  public static object GetCommandArgument(this EventArgs args)
  {
   // Non-command arguments yield null, the same as a command sent without an argument.
   if (args is System.Web.UI.WebControls.CommandEventArgs)
   {
    System.Web.UI.WebControls.CommandEventArgs commandArgs = (System.Web.UI.WebControls.CommandEventArgs)args;
    return commandArgs.CommandArgument;
   }

   return null;
  }
 }
}
