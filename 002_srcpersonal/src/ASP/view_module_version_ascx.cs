/*
 * Builds the Version user control as one literal of static markup: a version line, a notice line,
 * a token line and a link that opens in a new window. The bracketed [#Version…] tokens are written
 * out unchanged by this class.
 */
using System.Web.UI;

namespace ASP {

    /// <summary>
    /// view_module_version_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_module_version_ascx : global::View_Module_Version {

        public view_module_version_ascx() {
            this.AppRelativeVirtualPath = "~/View/Module/Version.ascx";
        }

        private void @__BuildControlTree(view_module_version_ascx @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n<p>IIS SyleZo [#Version1]: 1.1 Beta</p>\r\n<br />\r\n© 2015 Example Studio\r\n<br />\r\n[#Version2]\r\n<br />\r\n<a target=\"_blank\" href=\"http://www.studio.example/\">[#Version3]</a>\r\n"));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
