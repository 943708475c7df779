/*
 * Builds the ToolStripMenu view: a ViewModel control, then a ul menu with four link buttons. Each
 * button comes from one helper that delegates to BindingControlBuilder.Event and wires its Click
 * to a handler named by string, such as SetupMenuClick. Each button is stored in its matching
 * LinkButton field as it is added.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// view_toolstripmenu_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_toolstripmenu_ascx : global::View_ToolStripMenu {

        public view_toolstripmenu_ascx() {
            this.AppRelativeVirtualPath = "~/View/ToolStripMenu.ascx";
        }

        private viewmodel_toolstripmenu_ascx @__BuildControlViewModel() {
            viewmodel_toolstripmenu_ascx @__ctrl = new viewmodel_toolstripmenu_ascx();
            this.ViewModel = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ViewModel";
            return @__ctrl;
        }

        /// <summary>
        /// id becomes the control ID and method the Click handler name. CausesValidation is off, so
        /// menu clicks go through even when validators elsewhere on the page fail.
        /// </summary>
        private LinkButton @__BuildControlLinkButton(string id, string text, string method) {
            return BindingControlBuilder.Event(new LinkButton { Text = text, CausesValidation = false }, this, id, "Click", method);
        }

        private void @__BuildControlTree(view_toolstripmenu_ascx @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            // The ViewModel is added before the menu list, so it comes ahead of the four buttons
            // in the control tree.
            @__parser.AddParsedSubObject(this.@__BuildControlViewModel());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n<ul class=\"menu\">\r\n    <li>"));
            @__parser.AddParsedSubObject(this.LinkButton1 = this.@__BuildControlLinkButton("LinkButton1", "[#Menu1]", "NewWebSiteMenuClick"));
            @__parser.AddParsedSubObject(new LiteralControl("</li>\r\n    <li>"));
            @__parser.AddParsedSubObject(this.LinkButton2 = this.@__BuildControlLinkButton("LinkButton2", "[#Menu2]", "SetupMenuClick"));
            @__parser.AddParsedSubObject(new LiteralControl("</li>\r\n    <li>"));
            @__parser.AddParsedSubObject(this.LinkButton3 = this.@__BuildControlLinkButton("LinkButton3", "[#Menu3]", "VersionMenuClick"));
            @__parser.AddParsedSubObject(new LiteralControl("</li>\r\n    <li>"));
            @__parser.AddParsedSubObject(this.LinkButton4 = this.@__BuildControlLinkButton("LinkButton4", "[#Menu4]", "CloseMenuClick"));
            @__parser.AddParsedSubObject(new LiteralControl("</li>\r\n</ul>\r\n"));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
