/*
 * Builds one tab header out of two link buttons. The first has CommandName "TabSelect" and wraps
 * Label1 inside nested div markup. The second has CommandName "TabClose" and renders an empty div.
 * The controls are stored in the inherited Label1, LinkButton1 and LinkButton2 fields, and the
 * base class's Text and CanClose properties read and write through those fields.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// extensionscontrol_multitabform_tab_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_multitabform_tab_ascx : global::ExtensionsControl_MultiTabForm_Tab {

        public extensionscontrol_multitabform_tab_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/MultiTabForm/Tab.ascx";
        }

        /// <summary>
        /// The select button is added before the close button, so the close link renders after the
        /// tab text.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();

            IParserAccessor parser = this;
            parser.AddParsedSubObject(BuildSelectButton());
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(BuildCloseButton());
        }

        private LinkButton BuildSelectButton() {
            LinkButton selectButton = new LinkButton();
            LinkButton1 = selectButton;
            selectButton.ApplyStyleSheetSkin(this.Page);
            selectButton.ID = "LinkButton1";
            selectButton.CommandName = "TabSelect";
            selectButton.CssClass = "tab";

            Label label = new Label();
            Label1 = label;
            label.ApplyStyleSheetSkin(this.Page);
            label.ID = "Label1";

            IParserAccessor parser = selectButton;
            // The label sits between literal div tags, so its text renders inside the div with
            // class tabText within the link.
            parser.AddParsedSubObject(new LiteralControl("\r\n    <div>\r\n        <div class=\"tabText\">\r\n            "));
            parser.AddParsedSubObject(label);
            parser.AddParsedSubObject(new LiteralControl("\r\n        </div>\r\n    </div>\r\n"));
            return selectButton;
        }

        private LinkButton BuildCloseButton() {
            LinkButton closeButton = new LinkButton();
            LinkButton2 = closeButton;
            closeButton.ApplyStyleSheetSkin(this.Page);
            closeButton.ID = "LinkButton2";
            closeButton.CommandName = "TabClose";
            closeButton.CssClass = "close";
            // Clicking close does not run page validation, while the select button keeps the
            // default and does validate.
            closeButton.CausesValidation = false;

            IParserAccessor parser = closeButton;
            parser.AddParsedSubObject(new LiteralControl("\r\n    <div></div>\r\n"));
            return closeButton;
        }
    }
}
