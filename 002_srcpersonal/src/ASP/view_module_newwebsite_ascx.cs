/*
 * Builds the NewWebSite view inside a conditionally updated UpdatePanel. The panel holds a
 * ViewModel control and a gumbytable with rows for name, for path plus a path picker button, and
 * for the site type list. Save and Cancel buttons and a WarningSummary follow. Unlike EditWebSite,
 * it has no rows for host name, port, auto switch or default file. FrameworkInitialize creates the
 * UpdatePanel directly and gives it the content builder as a template, so the row controls and
 * their fields exist only once that template is instantiated.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// view_module_newwebsite_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_module_newwebsite_ascx : global::View_Module_NewWebSite {

        public view_module_newwebsite_ascx() {
            this.AppRelativeVirtualPath = "~/View/Module/NewWebSite.ascx";
        }

        /// <summary>
        /// Returns the ViewModel already stored in its field and attached to the page, ready to be
        /// the first child of the template container.
        /// </summary>
        private viewmodel_module_newwebsite_ascx @__BuildControlViewModel() {
            viewmodel_module_newwebsite_ascx @__ctrl = new viewmodel_module_newwebsite_ascx();
            this.ViewModel = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ViewModel";
            return @__ctrl;
        }

        private extensionscontrol_warningsummary_ascx @__BuildControlWarningSummary1() {
            extensionscontrol_warningsummary_ascx @__ctrl = new extensionscontrol_warningsummary_ascx();
            this.WarningSummary1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "WarningSummary1";
            // Same 20 padding and 32px height as the warning summary in EditWebSite.
            @__ctrl.PaddingLeft = 20;
            @__ctrl.Height = new Unit(32, UnitType.Pixel);
            return @__ctrl;
        }

        private void @__BuildControl__control2(Control @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(this.@__BuildControlViewModel());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n        <table class=\"gumbytable\" style=\"margin: 0px auto;\">"));
            BindingControlBuilder.Row(@__parser, "[#Site1]", this.TextBox1 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(200) }, this, "TextBox1", "Text", "WebName"));
            // TextBox2 and the Site3 button share a row, and the button's Click is routed to
            // SelectWebPath.
            BindingControlBuilder.Row(@__parser, "[#Site2]", this.TextBox2 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(250) }, this, "TextBox2", "Text", "WebPath"),
                this.Button1 = BindingControlBuilder.Event(new Button { Text = "[#Site3]" }, this, "Button1", "Click", "SelectWebPath"));
            BindingControlBuilder.Row(@__parser, "[#Site4]", this.RadioButtonList1 = BindingControlBuilder.WebTypeList(this));
            BindingControlBuilder.Buttons(@__parser,
                this.Button2 = BindingControlBuilder.Event(new Button { Text = "[#Site9]" }, this, "Button2", "Click", "Save"),
                this.Button3 = BindingControlBuilder.Event(new Button { Text = "[#Site10]" }, this, "Button3", "Click", "Cancel"),
                this.@__BuildControlWarningSummary1());
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            UpdatePanel @__ctrl = new UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            // Only the template delegate is stored here; __BuildControl__control2 runs when the
            // panel instantiates its content.
            @__ctrl.ContentTemplate = new CompiledTemplateBuilder(this.@__BuildControl__control2);
            @__ctrl.ID = "UpdatePanel1";
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            ((IParserAccessor)(this)).AddParsedSubObject(@__ctrl);
        }
    }
}
