/*
 * Builds the WarningSummary user control: a StyleLink for its stylesheet, then a conditionally
 * updated UpdatePanel holding a summary Panel. That Panel holds a PluralHolder whose template
 * renders each item as an li containing a warning Label. The builders nest in a fixed order: tree,
 * UpdatePanel, content, Panel, PluralHolder. Each stores its control in the base class field
 * before returning it, so StyleLink1, UpdatePanel1, Panel1 and PluralHolder1 are set once
 * FrameworkInitialize has run.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// extensionscontrol_warningsummary_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_warningsummary_ascx : global::ExtensionsControl_WarningSummary {

        public extensionscontrol_warningsummary_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/WarningSummary.ascx";
        }

        private extensionscontrol_stylelink_ascx @__BuildControlStyleLink1() {
            extensionscontrol_stylelink_ascx @__ctrl = new extensionscontrol_stylelink_ascx();
            this.StyleLink1 = @__ctrl;
            // The nested user control is created with new, so InitializeAsUserControl attaches it
            // to the page and builds its own tree before CssUrl is set.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "StyleLink1";
            @__ctrl.CssUrl = "~/Content/ExtensionsControl/WarningSummary.css";
            return @__ctrl;
        }

        /// <summary>
        /// Runs each time PluralHolder1 instantiates its template. The label is not kept in a
        /// field, so it is reached only through the container it is added to.
        /// </summary>
        private void @__BuildControl__control2(Control @__ctrl) {
            Label label = new Label();
            label.ApplyStyleSheetSkin(this.Page);
            label.ID = "Label1";
            label.CssClass = "warning alert";
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n                    <li>\r\n                        "));
            @__parser.AddParsedSubObject(label);
            @__parser.AddParsedSubObject(new LiteralControl("\r\n                    </li>\r\n                "));
        }

        private Panel @__BuildControlPanel1() {
            Panel @__ctrl = new Panel();
            this.Panel1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel1";
            @__ctrl.CssClass = "summary";

            extensionscontrol_pluralholder_ascx pluralHolder = new extensionscontrol_pluralholder_ascx();
            this.PluralHolder1 = pluralHolder;
            // CompiledTemplateBuilder wraps __BuildControl__control2 as an ITemplate, and the
            // holder decides when and how often it is instantiated.
            pluralHolder.HolderTemplate = new CompiledTemplateBuilder(this.@__BuildControl__control2);
            pluralHolder.InitializeAsUserControl(this.Page);
            pluralHolder.ID = "PluralHolder1";

            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(pluralHolder);
            @__parser.AddParsedSubObject(new LiteralControl("\r\n        "));
            return @__ctrl;
        }

        private void @__BuildControl__control1(Control @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n        "));
            @__parser.AddParsedSubObject(this.@__BuildControlPanel1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n    "));
        }

        private UpdatePanel @__BuildControlUpdatePanel1() {
            UpdatePanel @__ctrl = new UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.ID = "UpdatePanel1";
            // In Conditional mode the panel refreshes in an async postback only when a child or
            // trigger causes it, an enclosing panel refreshes, or Update is called.
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            // Built now, not in UpdatePanel.OnInit: Height / Width / Style reach Panel1 right after InitializeAsUserControl.
            this.@__BuildControl__control1(@__ctrl.ContentTemplateContainer);
            return @__ctrl;
        }

        private void @__BuildControlTree(extensionscontrol_warningsummary_ascx @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            // StyleLink is added first, so the stylesheet link comes before the panel markup.
            @__parser.AddParsedSubObject(this.@__BuildControlStyleLink1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(this.@__BuildControlUpdatePanel1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
