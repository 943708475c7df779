/*
 * Maps ~/ExtensionsControl/StyleLink.ascx onto ExtensionsControl_StyleLink. The constructor
 * records the virtual path, and FrameworkInitialize runs the base initialization and then an empty
 * tree builder, so the markup adds no child controls. The static flag is set once.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_stylelink_ascx : global::ExtensionsControl_StyleLink {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_stylelink_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/StyleLink.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_stylelink_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
