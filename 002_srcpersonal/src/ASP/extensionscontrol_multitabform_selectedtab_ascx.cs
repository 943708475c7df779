/*
 * Builds the fixed control tree of the SelectedTab user control: a label inside selectTab and
 * tabText divs, followed by a close link button. FrameworkInitialize calls the tree builder. The
 * tree builder creates each child through its own builder method, stores it in the matching
 * protected field of the base class, and adds it between literal markup in order.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// extensionscontrol_multitabform_selectedtab_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_multitabform_selectedtab_ascx : global::ExtensionsControl_MultiTabForm_SelectedTab {

        public extensionscontrol_multitabform_selectedtab_ascx() {
            // Ties the control to its ~/ markup path, which relative URLs inside the control are
            // resolved against.
            this.AppRelativeVirtualPath = "~/ExtensionsControl/MultiTabForm/SelectedTab.ascx";
        }

        private Label @__BuildControlLabel1() {
            Label @__ctrl = new Label();
            this.Label1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label1";
            return @__ctrl;
        }

        private LinkButton @__BuildControlLinkButton1() {
            LinkButton @__ctrl = new LinkButton();
            this.LinkButton1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton1";
            // A click raises a Command event named TabClose that bubbles up to parent controls.
            @__ctrl.CommandName = "TabClose";
            @__ctrl.CssClass = "selectClose";
            // Validation is skipped, so a tab can still be closed when validators on the page
            // fail.
            @__ctrl.CausesValidation = false;
            ((IParserAccessor)@__ctrl).AddParsedSubObject(new LiteralControl("\r\n    <div></div>\r\n"));
            return @__ctrl;
        }

        private void @__BuildControlTree(extensionscontrol_multitabform_selectedtab_ascx @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n<div class=\"selectTab\">\r\n    <div class=\"tabText\">\r\n        "));
            @__parser.AddParsedSubObject(this.@__BuildControlLabel1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n    </div>\r\n</div>\r\n"));
            // The close button is added after the closing divs, so it renders outside the
            // selectTab div.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButton1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
