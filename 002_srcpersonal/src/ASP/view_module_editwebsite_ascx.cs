/*
 * Builds the EditWebSite view: one conditionally updated UpdatePanel whose content template holds
 * a ViewModel control, a gumbytable of labelled rows, and a button row ending in a WarningSummary.
 * Each input is created through BindingControlBuilder.Property with its field name, the control
 * property and a source name such as WebName or Port. Buttons go through
 * BindingControlBuilder.Event with a handler name such as Save. The results fill the base class's
 * protected fields, but only when the UpdatePanel instantiates its template, not during
 * FrameworkInitialize itself.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// view_module_editwebsite_ascx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_module_editwebsite_ascx : global::View_Module_EditWebSite {

        public view_module_editwebsite_ascx() {
            this.AppRelativeVirtualPath = "~/View/Module/EditWebSite.ascx";
        }

        private void @__BuildControl__control2(Control @__ctrl) {
            // Stored in ViewModel and added first inside the template, ahead of the table rows.
            viewmodel_module_editwebsite_ascx viewModel = new viewmodel_module_editwebsite_ascx();
            this.ViewModel = viewModel;
            viewModel.InitializeAsUserControl(this.Page);
            viewModel.ID = "ViewModel";
            extensionscontrol_warningsummary_ascx warningSummary = new extensionscontrol_warningsummary_ascx();
            this.WarningSummary1 = warningSummary;
            warningSummary.InitializeAsUserControl(this.Page);
            warningSummary.ID = "WarningSummary1";
            // The warning summary is configured here but is only added to the tree by the Buttons
            // call at the end, after both buttons.
            warningSummary.PaddingLeft = 20;
            warningSummary.Height = new Unit(32, UnitType.Pixel);

            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(viewModel);
            @__parser.AddParsedSubObject(new LiteralControl("\r\n        <table class=\"gumbytable\" style=\"margin: 0px auto;\">"));
            // Row takes the parser, a label token and one or more controls. Property is given the
            // ID TextBox1, the bound property Text and the source name WebName, and its result is
            // assigned to TextBox1.
            BindingControlBuilder.Row(@__parser, "[#Site1]", this.TextBox1 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(200) }, this, "TextBox1", "Text", "WebName"));
            BindingControlBuilder.Row(@__parser, "[#Site2]", this.TextBox2 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(250) }, this, "TextBox2", "Text", "WebPath"),
                this.Button1 = BindingControlBuilder.Event(new Button { Text = "[#Site3]" }, this, "Button1", "Click", "SelectWebPath"));
            // WebTypeList builds the RadioButtonList itself, so the choices are set up inside that
            // helper.
            BindingControlBuilder.Row(@__parser, "[#Site4]", this.RadioButtonList1 = BindingControlBuilder.WebTypeList(this));
            BindingControlBuilder.Row(@__parser, "[#Site5]", this.TextBox3 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(200) }, this, "TextBox3", "Text", "HostName"));
            // Port and IsAutoSwitch share one row: an 80px textbox, then a checkbox bound through
            // Checked instead of Text.
            BindingControlBuilder.Row(@__parser, "[#Site6]", this.TextBox4 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(80) }, this, "TextBox4", "Text", "Port"),
                this.CheckBox1 = BindingControlBuilder.Property(new CheckBox { Text = "[#Site7]" }, this, "CheckBox1", "Checked", "IsAutoSwitch"));
            BindingControlBuilder.Row(@__parser, "[#Site8]", this.TextBox5 = BindingControlBuilder.Property(new TextBox { Width = Unit.Pixel(200) }, this, "TextBox5", "Text", "DefaultFile"));
            // Buttons appends Save and Cancel, each wired by Click to the named handler, followed
            // by the warning summary.
            BindingControlBuilder.Buttons(@__parser,
                this.Button2 = BindingControlBuilder.Event(new Button { Text = "[#Site9]" }, this, "Button2", "Click", "Save"),
                this.Button3 = BindingControlBuilder.Event(new Button { Text = "[#Site10]" }, this, "Button3", "Click", "Cancel"),
                warningSummary);
        }

        private UpdatePanel @__BuildControlUpdatePanel1() {
            UpdatePanel @__ctrl = new UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            // The template is stored, not run here: the UpdatePanel later instantiates
            // __BuildControl__control2 into its content container, so TextBox1 and the other
            // fields stay null until then.
            @__ctrl.ContentTemplate = new CompiledTemplateBuilder(this.@__BuildControl__control2);
            @__ctrl.ID = "UpdatePanel1";
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            ((IParserAccessor)(this)).AddParsedSubObject(this.@__BuildControlUpdatePanel1());
        }
    }
}
