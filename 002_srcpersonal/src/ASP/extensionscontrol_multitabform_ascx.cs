/*
 * Builds the child control tree of the multi-tab form user control. It adds a style link that
 * loads the form's stylesheet, followed by an outer UpdatePanel. The outer panel's template lays
 * out, in order, a hidden tabs placeholder, a nested panel holding a one-row table for tab
 * headers, a separate placeholder, a nested panel holding the view placeholder, and a foot
 * placeholder. Each builder stores what it creates in the matching inherited field, so the base
 * class can reach those controls by name. Fields assigned inside template methods are filled only
 * when their panel instantiates its template, not during FrameworkInitialize.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// extensionscontrol_multitabform_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_multitabform_ascx : global::ExtensionsControl_MultiTabForm {

        public extensionscontrol_multitabform_ascx() {
            this.AppRelativeVirtualPath = "~/ExtensionsControl/MultiTabForm.ascx";
        }

        /// <summary>
        /// The base initialization runs first, and children are then added in the order they
        /// render: style link, line break, outer panel, trailing whitespace.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();

            IParserAccessor parser = this;
            parser.AddParsedSubObject(BuildStyleLink());
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(BuildUpdatePanel1());
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n"));
        }

        private extensionscontrol_stylelink_ascx BuildStyleLink() {
            extensionscontrol_stylelink_ascx styleLink = new extensionscontrol_stylelink_ascx();
            StyleLink1 = styleLink;
            // The nested user control is tied to this control's page before its ID and CssUrl are
            // set and before it joins the tree.
            styleLink.InitializeAsUserControl(this.Page);
            styleLink.ID = "StyleLink1";
            styleLink.CssUrl = "~/Content/ExtensionsControl/MultiTabForm.css";
            return styleLink;
        }

        private UpdatePanel BuildUpdatePanel1() {
            UpdatePanel panel = new UpdatePanel();
            UpdatePanel1 = panel;
            // The template delegate is only stored here; BuildUpdatePanel1Content runs when the
            // panel instantiates its content.
            panel.ContentTemplate = new CompiledTemplateBuilder(BuildUpdatePanel1Content);
            panel.ID = "UpdatePanel1";
            // With Conditional mode, a partial postback re-renders this panel only when a control
            // inside it, one of its triggers, an Update call or a refreshing parent panel asks for
            // it.
            panel.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return panel;
        }

        private void BuildUpdatePanel1Content(Control container) {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n        "));

            PlaceHolder tabsPlaceHolder = new PlaceHolder();
            TabsPlaceHolder = tabsPlaceHolder;
            tabsPlaceHolder.ID = "TabsPlaceHolder";
            // The tabs placeholder starts hidden and renders nothing until its Visible property is
            // set to true.
            tabsPlaceHolder.Visible = false;
            parser.AddParsedSubObject(tabsPlaceHolder);

            parser.AddParsedSubObject(new LiteralControl("\r\n        "));
            parser.AddParsedSubObject(BuildUpdatePanel2());
            parser.AddParsedSubObject(new LiteralControl("\r\n        "));

            PlaceHolder separatePlaceHolder = new PlaceHolder();
            SeparatePlaceHolder = separatePlaceHolder;
            separatePlaceHolder.ID = "SeparatePlaceHolder";
            parser.AddParsedSubObject(separatePlaceHolder);

            parser.AddParsedSubObject(new LiteralControl("\r\n        "));
            parser.AddParsedSubObject(BuildUpdatePanel3());
            parser.AddParsedSubObject(new LiteralControl("\r\n        "));

            PlaceHolder footPlaceHolder = new PlaceHolder();
            FootPlaceHolder = footPlaceHolder;
            footPlaceHolder.ID = "FootPlaceHolder";
            parser.AddParsedSubObject(footPlaceHolder);

            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
        }

        /// <summary>
        /// Builds the nested panel that holds the tab header table; it is also Conditional, so it
        /// can refresh apart from its siblings.
        /// </summary>
        private UpdatePanel BuildUpdatePanel2() {
            UpdatePanel panel = new UpdatePanel();
            UpdatePanel2 = panel;
            panel.ContentTemplate = new CompiledTemplateBuilder(BuildUpdatePanel2Content);
            panel.ID = "UpdatePanel2";
            panel.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return panel;
        }

        private void BuildUpdatePanel2Content(Control container) {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n                "));

            Table table = new Table();
            Table1 = table;
            // The page's stylesheet theme skin is applied before the ID and other properties, so
            // values set after it take precedence.
            table.ApplyStyleSheetSkin(this.Page);
            table.ID = "Table1";

            TableRow tabRow = new TableRow();
            TabRow = tabRow;
            tabRow.ApplyStyleSheetSkin(this.Page);
            tabRow.ID = "TabRow";
            // The table starts with the single row TabRow, and that row has no cells here.
            table.Rows.Add(tabRow);

            parser.AddParsedSubObject(table);
            parser.AddParsedSubObject(new LiteralControl("\r\n            "));
        }

        /// <summary>
        /// Builds the nested panel around the view placeholder; it is Conditional like the other
        /// two panels.
        /// </summary>
        private UpdatePanel BuildUpdatePanel3() {
            UpdatePanel panel = new UpdatePanel();
            UpdatePanel3 = panel;
            panel.ContentTemplate = new CompiledTemplateBuilder(BuildUpdatePanel3Content);
            panel.ID = "UpdatePanel3";
            panel.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return panel;
        }

        private void BuildUpdatePanel3Content(Control container) {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n                "));

            PlaceHolder multiViewPlaceHolder = new PlaceHolder();
            MultiViewPlaceHolder = multiViewPlaceHolder;
            multiViewPlaceHolder.ID = "MultiViewPlaceHolder";
            parser.AddParsedSubObject(multiViewPlaceHolder);

            parser.AddParsedSubObject(new LiteralControl("\r\n            "));
        }
    }
}
