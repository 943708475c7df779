/*
 * Maps ~/ExtensionsControl/TabForm.ascx onto ExtensionsControl_TabForm. The constructor stores the
 * virtual path, and FrameworkInitialize runs the base initialization and then an empty tree
 * builder, because the tab form builds its children at runtime. The static flag is set once.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_tabform_ascx : global::ExtensionsControl_TabForm {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_tabform_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/TabForm.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_tabform_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
