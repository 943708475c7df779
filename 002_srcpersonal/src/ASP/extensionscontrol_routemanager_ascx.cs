/*
 * Maps ~/ExtensionsControl/RouteManager.ascx onto ExtensionsControl_RouteManager. The constructor
 * records the virtual path, and FrameworkInitialize calls the base and then an empty tree builder,
 * so the markup contributes no child controls. The static flag is set once and never read here.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_routemanager_ascx : global::ExtensionsControl_RouteManager {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_routemanager_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/RouteManager.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_routemanager_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
