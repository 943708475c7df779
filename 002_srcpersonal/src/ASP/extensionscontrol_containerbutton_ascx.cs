/*
 * Ties the markup file ~/ExtensionsControl/ContainerButton.ascx to
 * ExtensionsControl_ContainerButton. The constructor records that path, and FrameworkInitialize
 * runs the base initialization and then an empty tree builder, so the markup adds no child
 * controls. The static flag is set only by the first instance.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_containerbutton_ascx : global::ExtensionsControl_ContainerButton {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_containerbutton_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/ContainerButton.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_containerbutton_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
