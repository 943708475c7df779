/*
 * Ties the markup file ~/ExtensionsControl/FreeDataSource.ascx to
 * ExtensionsControl_FreeDataSource. The constructor records the path, and FrameworkInitialize runs
 * the base initialization followed by an empty tree builder, so the markup adds no children. The
 * static flag only marks that an instance has been constructed.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_freedatasource_ascx : global::ExtensionsControl_FreeDataSource {
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_freedatasource_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/FreeDataSource.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_freedatasource_ascx @__ctrl) {
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
    }
}
