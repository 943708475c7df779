/*
 * Binds the EventTrigger behavior class to its markup path, so the control resolves relative URLs
 * from the BehaviorControl folder.
 */
namespace ASP {

    /// <summary>
    /// behaviorcontrol_eventtrigger_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class behaviorcontrol_eventtrigger_ascx : global::BehaviorControl_EventTrigger {

        public behaviorcontrol_eventtrigger_ascx() {
            this.AppRelativeVirtualPath = "~/BehaviorControl/EventTrigger.ascx";
        }
    }
}
