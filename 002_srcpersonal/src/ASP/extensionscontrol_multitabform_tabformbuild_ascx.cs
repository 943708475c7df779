/*
 * Binds the TabFormBuild user control class to its markup path, so relative URLs resolve from the
 * MultiTabForm folder.
 */
namespace ASP {

    /// <summary>
    /// extensionscontrol_multitabform_tabformbuild_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_multitabform_tabformbuild_ascx : global::ExtensionsControl_MultiTabForm_TabFormBuild {

        public extensionscontrol_multitabform_tabformbuild_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/MultiTabForm/TabFormBuild.ascx";
        }
    }
}
