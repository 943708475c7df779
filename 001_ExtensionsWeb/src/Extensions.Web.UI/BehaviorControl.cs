/*
 * Lets a markup-declared user control react to events raised by other controls. Child elements in
 * the markup become EventTriggers. In OnInit, once a target control can be found, each trigger's
 * source control is located and a handler is built at runtime for the named event. That handler
 * ignores the event's own arguments and calls OnTrigger with the source control. OnAttached runs
 * after each attachment, giving derived classes two hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Extensions.Web.ViewModel;
using Extensions.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Extensions.Web.UI
{
 [System.Web.UI.ParseChildren(true, "EventTriggers")]
 public abstract class BehaviorControl<T> : UserControl where T : EventTriggerControl
 {
  public class EventTriggerEventArgs : EventArgs
  {
   private System.Web.UI.Control _triggerControl;

   public System.Web.UI.Control TriggerControl
   {
    get
    {
     return _triggerControl;
    }
   }

   public EventTriggerEventArgs(System.Web.UI.Control control)
   {
    _triggerControl = control;
   }
  }

  protected class Finder
  {
   private System.Web.UI.Control _control;
   private string _controlID;
   private string _controlType;

   /// <summary>
   /// Searches anew on each access, relative to the owning control. An ID takes priority over a
   /// type name, and with both empty the result is null.
   /// </summary>
   public System.Web.UI.Control Control
   {
    get
    {
     if (_control != null)
     {
      if (_controlID != "")
      {
       return UserControl.DataBoundControlHelperFindControl(_control, _controlID);
      }
      else if (_controlType != "")
      {
       return UserControl.DataBoundControlHelperFindControlByTypeName(_control, _controlType);
      }
     }

     return null;
    }
   }

   public Finder(System.Web.UI.Control control, string controlID, string controlType)
   {
    _control = control;
    _controlID = controlID;
    _controlType = controlType;
   }
  }

  public string TargetControlID
  {
   get
   {
    return this.ViewState["TargetControlID"] != null ? this.ViewState["TargetControlID"].ToString() : "";
   }
   set
   {
    this.ViewState["TargetControlID"] = value;
   }
  }

  public string TargetControlType
  {
   get
   {
    return this.ViewState["TargetControlType"] != null ? this.ViewState["TargetControlType"].ToString() : "";
   }
   set
   {
    this.ViewState["TargetControlType"] = value;
   }
  }

  [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerDefaultProperty)]
  public List<T> EventTriggers
  {
   get
   {
    return eventTriggers;
   }
  }

  protected Finder TargetFinder
  {
   get
   {
    if (targetFinder == null)
    {
     // Built once, from TargetControlID and TargetControlType as they are at first access; later
     // changes to those properties are not seen.
     targetFinder = new Finder(this, TargetControlID, TargetControlType);
    }

    return targetFinder;
   }
  }

  private List<T> eventTriggers = new List<T>();
  private Finder targetFinder = null;

  protected override void OnInit(EventArgs e)
  {
   // Without a resolvable target, no source events are attached at all; triggers whose source
   // cannot be found are skipped.
   if (TargetFinder.Control != null)
   {
    foreach (T eventTrigger in EventTriggers)
    {
     var sourceFinder = new Finder(this, eventTrigger.SourceControlID, eventTrigger.SourceControlType);
     if (sourceFinder.Control != null)
     {
      AttachSourceEvent(sourceFinder.Control, eventTrigger.EventName);
      OnAttached(sourceFinder.Control, new EventArgs());
     }
    }
   }

   base.OnInit(e);
  }

  protected virtual void OnAttached(object sender, EventArgs e) { }

  private void AttachSourceEvent(System.Web.UI.Control control, string eventName)
  {
   EventDescriptor eventArgsDescriptor = MemberUtility.GetEntryEventDescriptor(control.GetType(), eventName);
   // The descriptor supplies the event's name and declaring type. The handler delegate type's
   // Invoke method gives the parameter list the generated handler must match.
   EventInfo eventInfo = eventArgsDescriptor.ComponentType.GetEvent(eventArgsDescriptor.Name);
   MethodInfo methodInfo = eventInfo.EventHandlerType.GetMethod("Invoke");
   Delegate @delegate = GetEventLambdaExpressionDelegate(
    eventArgsDescriptor.EventType, control, methodInfo);
   eventArgsDescriptor.AddEventHandler(control, @delegate);
  }

  private Delegate GetEventLambdaExpressionDelegate(Type eventType, System.Web.UI.Control control, MethodInfo methodInfo)
  {
   ConstantExpression thisExpression = Expression.Constant(this);
   ConstantExpression controlExpression = Expression.Constant(control);
   // The source control is embedded as a constant, so OnTrigger reports the control the trigger
   // was attached to rather than the event's sender.
   MethodCallExpression methodCallExpression = Expression.Call(thisExpression, typeof(BehaviorControl<T>).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic), controlExpression);

   ParameterInfo[] paramsInfo = methodInfo.GetParameters();
   ParameterExpression[] paramsExpr = new ParameterExpression[paramsInfo.Length];
   for (int paramsIndex = 0; paramsIndex < paramsInfo.Length; paramsIndex++)
   {
    paramsExpr[paramsIndex] = Expression.Parameter(paramsInfo[paramsIndex].ParameterType, paramsInfo[paramsIndex].Name);
   }

   BlockExpression blockExpression;
   // For a delegate that returns a value, the block returns that type's default after the call.
   // For EventHandler, with sender and e, the result is simply (sender, e) =>
   // this.Invoke(control).
   if (methodInfo.ReturnType == typeof(void))
   {
    blockExpression = Expression.Block(methodCallExpression);
   }
   else
   {
    DefaultExpression defaultExpression = Expression.Default(methodInfo.ReturnType);
    blockExpression = Expression.Block(methodInfo.ReturnType, methodCallExpression, defaultExpression);
   }

   LambdaExpression lambda = Expression.Lambda(eventType, blockExpression, paramsExpr);
   return lambda.Compile();
  }

  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "control")]
  [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "control")]
  private void Invoke(System.Web.UI.Control control)
  {
   OnTrigger(this, new EventTriggerEventArgs(control));
  }

  protected virtual void OnTrigger(object sender, EventTriggerEventArgs e) { }
 }
}
