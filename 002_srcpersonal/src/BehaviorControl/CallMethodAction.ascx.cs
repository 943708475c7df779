/*
 * Fires a method call when its paired EventTrigger triggers. It looks up the public method named
 * MethodName on the target control by reflection and invokes it with no arguments, then runs the
 * base handling. MethodName lives in ViewState, so it survives postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Extensions.Web.UI;

public class BehaviorControl_CallMethodAction : BehaviorControl<BehaviorControl_EventTrigger>
{
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    public String MethodName
    {
        get
        {
            // An unset entry reads as the empty string, and the empty string skips the reflective
            // call.
            return (this.ViewState["MethodName"] != null) ? this.ViewState["MethodName"].ToString() : "";
        }
        set
        {
            this.ViewState["MethodName"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnTrigger(object sender, BehaviorControl<BehaviorControl_EventTrigger>.EventTriggerEventArgs e)
    {
        // GetMethod sees only public methods; an unknown name gives null and a
        // NullReferenceException, an overloaded name gives AmbiguousMatchException, and a null
        // argument array only fits a parameterless method.
        if (MethodName != "")
            TargetFinder.Control.GetType().GetMethod(MethodName).Invoke(TargetFinder.Control, null);
        // This runs only if the invocation above did not throw.
        base.OnTrigger(sender, e);
    }
}
