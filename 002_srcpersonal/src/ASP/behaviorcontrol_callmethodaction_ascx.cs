/*
 * Binds the CallMethodAction behavior class to its markup path, so the control resolves relative
 * URLs from the BehaviorControl folder.
 */
namespace ASP {

    /// <summary>
    /// behaviorcontrol_callmethodaction_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class behaviorcontrol_callmethodaction_ascx : global::BehaviorControl_CallMethodAction {

        public behaviorcontrol_callmethodaction_ascx() {
            this.AppRelativeVirtualPath = "~/BehaviorControl/CallMethodAction.ascx";
        }
    }
}
