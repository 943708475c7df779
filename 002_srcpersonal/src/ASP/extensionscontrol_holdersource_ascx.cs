/*
 * Maps ~/ExtensionsControl/HolderSource.ascx onto ExtensionsControl_HolderSource. The constructor
 * stores that virtual path, and FrameworkInitialize calls the base and then a tree builder that
 * adds nothing, so every child control comes from base class code. The static flag is set once.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_holdersource_ascx : global::ExtensionsControl_HolderSource {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_holdersource_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/HolderSource.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_holdersource_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
