/*
 * Builds the child controls of the server-list user control: a stylesheet link, then an update
 * panel whose template holds a view-model control, a data source, a tree accordion and a new-site
 * button. The accordion finds the data source by its ID. It draws each node and each element
 * through two templates, whose data-binding handlers read row fields with Eval and ask the
 * ViewModel control whether a site is open, so they can show either the start set of buttons or
 * the stop set. Each link button carries the row's WebID as its command argument, and an OnClick
 * attribute holds the string ViewModel.EventBinding returns for its handler name. StyleLink1 and
 * UpdatePanel1 are assigned while the tree is built, while ViewModel, FreeDataSource1,
 * TreeAccordion1 and Button1 are assigned only when the panel instantiates its content template.
 * Every built control is also handed to a tracing helper found by reflection, and that call does
 * nothing when the helper cannot be loaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SyleZo.Information;

namespace ASP
{
    /// <summary>
    /// Control class for ~/View/ServerList.ascx; StyleLink1, UpdatePanel1, ViewModel,
    /// FreeDataSource1, TreeAccordion1, Button1 and GetWebTypeName are not declared here, so they
    /// come from View_ServerList, and this class only creates, configures and binds them.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope]
    public class view_serverlist_ascx : global::View_ServerList
    {
        /// <summary>
        /// Static, so one flag is shared by all instances in the application domain; the
        /// constructor sets it to true the first time and it is not read elsewhere in this class.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// BuildControlTree 方法。
        /// </summary>
        /// <returns>無傳回值。</returns>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.view_serverlist_ascx __ctrl) {
            // Appends the four top-level children to __ctrl through
            // IParserAccessor.AddParsedSubObject, which adds each to the control collection; the
            // call order is the render order, so the stylesheet link comes first and the update
            // panel sits between two newline literals. Each builder creates and configures its
            // control before it is added, and the link and panel builders also store theirs in
            // inherited members.
            global::ASP.extensionscontrol_stylelink_ascx @__ctrl1;
            @__ctrl1 = this.__BuildControlStyleLink1();
            // __ctrl is this instance, because FrameworkInitialize passes this; the cast is done
            // once and the accessor is reused for all four children.
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control2();
            @__parser1.AddParsedSubObject(@__ctrl2);
            System.Web.UI.UpdatePanel @__ctrl3;
            @__ctrl3 = this.__BuildControlUpdatePanel1();
            @__parser1.AddParsedSubObject(@__ctrl3);
            System.Web.UI.LiteralControl @__ctrl60;
            @__ctrl60 = this.__BuildControl__control59();
            @__parser1.AddParsedSubObject(@__ctrl60);
        }

        /// <summary>
        /// __BuildControlStyleLink1 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_stylelink_ascx __BuildControlStyleLink1() {
            // Creates the stylesheet-link user control and stores it in StyleLink1 before
            // configuring it, so the member refers to the same instance that is added to the tree.
            global::ASP.extensionscontrol_stylelink_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_stylelink_ascx();
            this.StyleLink1 = @__ctrl;
            // InitializeAsUserControl ties the nested user control to the hosting Page and
            // initializes it as a declaratively created user control, before its ID and CssUrl are
            // set.
            global::System.Web.UI.UserControl @__ctrlTemp = ((global::System.Web.UI.UserControl)(@__ctrl));
            @__ctrlTemp.InitializeAsUserControl(((global::System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "StyleLink1";
            // App-relative path, with the tilde standing for the application root; how it is
            // turned into a link is up to the StyleLink control.
            @__ctrl.CssUrl = "~/Content/ServerList.css";
            // Hands the new control and a fixed set of values to the tracing helper; with no
            // helper loaded this call does nothing, and in no case does this method change the
            // control.
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 199, 81, false });
            return @__ctrl;
        }

        /// <summary>
        /// Looks up a tracing helper type by its assembly-qualified name and returns its public
        /// method named helperName, or null. Type.GetType is called with throwOnError false and
        /// ignoreCase false, so a missing assembly or type yields null instead of an exception, and
        /// GetMethod also yields null when no public method has that exact name. Example: with the
        /// helper assembly absent, LoadHelper("SetTraceData") returns null and every later trace
        /// call is skipped.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=12.3.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                return helperType.GetMethod(helperName);
            }
            return null;
        }

        /// <summary>
        /// Forwards parameters to the helper method resolved when the type was loaded; Invoke is
        /// given a null target, which only works for a static method. When the helper was not
        /// found, the call is skipped, so building the tree does not depend on it.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if (__PageInspector_SetTraceDataMethod != null) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// __BuildControl__control2 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control2() {
            // Single CRLF text child that keeps the line break between the stylesheet link and the
            // update panel in the rendered output.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 280, 2, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlUpdatePanel1 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.UpdatePanel __BuildControlUpdatePanel1() {
            // Stores the panel in UpdatePanel1 and gives it a ContentTemplate built from
            // __BuildControl__control3, so the panel's content is created by that method when the
            // panel instantiates the template, not here.
            global::System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new global::System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control3));
            @__ctrl.ID = "UpdatePanel1";
            // Conditional mode means this panel is refreshed in a partial postback only when one
            // of its own triggers fires or Update is called, not on every asynchronous postback of
            // the page.
            @__ctrl.UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 282, 7388, false });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control59 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control59() {
            // Trailing CRLF after the panel; __BuildControlTree adds it last.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7670, 2, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control3 方法。
        /// </summary>
        /// <returns>無傳回值。</returns>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control3(System.Web.UI.Control __ctrl) {
            // Fills the container the panel supplies, in this order: whitespace, the ViewModel
            // control, whitespace, the data source, whitespace, the tree accordion, the opening
            // newsite markup, Button1 and the closing markup. ViewModel is assigned only here, so
            // the accordion's binding handlers, which all call ViewModel, depend on this template
            // having been instantiated before the accordion binds.
            global::System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = this.__BuildControl__control4();
            // __ctrl here is the template container passed in by the panel, not this user control;
            // every child of the template is appended to it through this accessor.
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl4);
            global::ASP.viewmodel_serverlist_ascx @__ctrl5;
            @__ctrl5 = this.__BuildControlViewModel();
            @__parser1.AddParsedSubObject(@__ctrl5);
            System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = this.__BuildControl__control5();
            @__parser1.AddParsedSubObject(@__ctrl6);
            global::ASP.extensionscontrol_freedatasource_ascx @__ctrl7;
            @__ctrl7 = this.__BuildControlFreeDataSource1();
            @__parser1.AddParsedSubObject(@__ctrl7);
            System.Web.UI.LiteralControl @__ctrl8;
            @__ctrl8 = this.__BuildControl__control6();
            @__parser1.AddParsedSubObject(@__ctrl8);
            global::ASP.extensionscontrol_treeaccordion_ascx @__ctrl9;
            @__ctrl9 = this.__BuildControlTreeAccordion1();
            @__parser1.AddParsedSubObject(@__ctrl9);
            // The newsite block is split over three children: this literal opens two divs, Button1
            // goes inside them, and the literal from __BuildControl__control58 closes them, so the
            // three must stay adjacent and in this order.
            System.Web.UI.LiteralControl @__ctrl59;
            @__ctrl59 = this.__BuildControl__control57();
            @__parser1.AddParsedSubObject(@__ctrl59);
            System.Web.UI.WebControls.Button @__ctrl60;
            @__ctrl60 = this.__BuildControlButton1();
            @__parser1.AddParsedSubObject(@__ctrl60);
            System.Web.UI.LiteralControl @__ctrl61;
            @__ctrl61 = this.__BuildControl__control58();
            @__parser1.AddParsedSubObject(@__ctrl61);
        }

        /// <summary>
        /// __BuildControlViewModel 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.viewmodel_serverlist_ascx __BuildControlViewModel() {
            // Creates the view-model user control and stores it in the inherited ViewModel member;
            // every Visible handler in the accordion templates calls GetWebSiteIsOpen or
            // GetWebSiteIsOpenByName on this instance, so those handlers fail with a
            // NullReferenceException if they run before this method has.
            global::ASP.viewmodel_serverlist_ascx @__ctrl;
            @__ctrl = new global::ASP.viewmodel_serverlist_ascx();
            this.ViewModel = @__ctrl;
            global::System.Web.UI.UserControl @__ctrlTemp = ((global::System.Web.UI.UserControl)(@__ctrl));
            @__ctrlTemp.InitializeAsUserControl(((global::System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "ViewModel";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 390, 48, false });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control4 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control4() {
            // Whitespace before ViewModel; TemplateControl records this user control as the
            // template that contains the literal, as for the other literals placed directly in a
            // template.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n        ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 380, 10, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control5 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control5() {
            // Whitespace between ViewModel and the data source.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n        ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 438, 10, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlFreeDataSource1 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_freedatasource_ascx __BuildControlFreeDataSource1() {
            // Creates the data source user control and stores it in FreeDataSource1; its ID must
            // stay "FreeDataSource1" because TreeAccordion1 finds its data through a DataSourceID
            // with that same string.
            global::ASP.extensionscontrol_freedatasource_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_freedatasource_ascx();
            this.FreeDataSource1 = @__ctrl;
            global::System.Web.UI.UserControl @__ctrlTemp = ((global::System.Web.UI.UserControl)(@__ctrl));
            @__ctrlTemp.InitializeAsUserControl(((global::System.Web.UI.Page)(this.Page)));
            // ViewModel.EventBinding receives this control, the data source instance, its type,
            // the event name ExecuteSelected and the handler name GetServerListData; its result,
            // converted to a string with the current culture, becomes the OnExecuteSelected
            // attribute of the data source.
            @__ctrl.ID = "FreeDataSource1";
            ((System.Web.UI.IAttributeAccessor)@__ctrl).SetAttribute("OnExecuteSelected", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::ASP.extensionscontrol_freedatasource_ascx), "ExecuteSelected", "GetServerListData"), System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 448, 112, false });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control6 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control6() {
            // Whitespace between the data source and the accordion.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n        ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 560, 10, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlTreeAccordion1 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_treeaccordion_ascx __BuildControlTreeAccordion1() {
            // Creates the tree accordion, stores it in TreeAccordion1 and gives it two templates:
            // NodeViewTemplate from __BuildControl__control7 and ElementViewTemplate from
            // __BuildControl__control15. Both templates are assigned before
            // InitializeAsUserControl, and the remaining properties after it.
            global::ASP.extensionscontrol_treeaccordion_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_treeaccordion_ascx();
            this.TreeAccordion1 = @__ctrl;
            @__ctrl.NodeViewTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control7));
            @__ctrl.ElementViewTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control15));
            global::System.Web.UI.UserControl @__ctrlTemp = ((global::System.Web.UI.UserControl)(@__ctrl));
            @__ctrlTemp.InitializeAsUserControl(((global::System.Web.UI.Page)(this.Page)));
            @__ctrl.ID = "TreeAccordion1";
            // Links the accordion to the data source by control ID; renaming either side without
            // the other breaks the link.
            @__ctrl.DataSourceID = "FreeDataSource1";
            // The expand mode, the GroupColumn value of 2 and the three CSS class names are passed
            // to the accordion as given; what they do is decided inside the accordion control.
            @__ctrl.AccordionMode = ExtensionsControl_TreeAccordion.ExpandMode.Single;
            @__ctrl.GroupColumn = 2;
            @__ctrl.CssClass = "serverlist";
            @__ctrl.CollapseCssClass = "collapse";
            @__ctrl.ExpandCssClass = "expand";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 570, 6800, false });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control7 方法。
        /// </summary>
        /// <returns>無傳回值。</returns>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control7(System.Web.UI.Control __ctrl) {
            // Builds one node view inside the container the accordion supplies: a table whose
            // first cell holds two status divs, of which the binding shows only one, and whose
            // second cell holds Label1 with the row's WebName. The table tags are spread over the
            // literals, so the literal order here is what keeps the markup balanced.
            System.Web.UI.LiteralControl @__ctrl10;
            @__ctrl10 = this.__BuildControl__control8();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl10);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl11;
            @__ctrl11 = this.__BuildControl__control9();
            @__parser1.AddParsedSubObject(@__ctrl11);
            System.Web.UI.LiteralControl @__ctrl26;
            @__ctrl26 = this.__BuildControl__control10();
            @__parser1.AddParsedSubObject(@__ctrl26);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl27;
            @__ctrl27 = this.__BuildControl__control11();
            @__parser1.AddParsedSubObject(@__ctrl27);
            System.Web.UI.LiteralControl @__ctrl32;
            @__ctrl32 = this.__BuildControl__control12();
            @__parser1.AddParsedSubObject(@__ctrl32);
            System.Web.UI.WebControls.Label @__ctrl33;
            @__ctrl33 = this.__BuildControl__control13();
            @__parser1.AddParsedSubObject(@__ctrl33);
            System.Web.UI.LiteralControl @__ctrl37;
            @__ctrl37 = this.__BuildControl__control14();
            @__parser1.AddParsedSubObject(@__ctrl37);
        }

        /// <summary>
        /// __BuildControl__control8 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control8() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            // Opens table.node, its row and the site cell; the literals from
            // __BuildControl__control12 and __BuildControl__control14 close the cell and the
            // table.
            @__ctrl.Text = "\r\n                <table class=\"node\">\r\n                    <tr>\r\n                        <td class=\"site\">\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 812, 137, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control9 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control9() {
            // Server-side div with class open and no children; whether it renders is decided
            // during data binding by __DataBinding__control9.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "open");
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control9);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 949, 127, false });
            return @__ctrl;
        }

        /// <summary>
        /// Shows the open div only when ViewModel.GetWebSiteIsOpenByName returns true for the row's
        /// WebName. Eval resolves against the current data item, and its result must be non-null
        /// because ToString is called on it directly. __DataBinding__control11 uses the negation of
        /// the same call, so only one of the two divs shows for a name, as long as the call returns
        /// the same answer both times.
        /// </summary>
        public void __DataBinding__control9(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = ViewModel.GetWebSiteIsOpenByName(base.Eval("WebName").ToString());
        }

        /// <summary>
        /// __BuildControl__control10 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control10() {
            // Whitespace between the two status divs.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1076, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control11 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control11() {
            // Counterpart of the open div: class close, shown by __DataBinding__control11 when the
            // site is not open.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "close");
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control11);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1106, 129, false });
            return @__ctrl;
        }

        /// <summary>
        /// Inverse of __DataBinding__control9: if GetWebSiteIsOpenByName("Site A") returns true,
        /// div1 is visible and this div is not; if it returns false the reverse holds.
        /// </summary>
        public void __DataBinding__control11(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = !ViewModel.GetWebSiteIsOpenByName(base.Eval("WebName").ToString());
        }

        /// <summary>
        /// __BuildControl__control12 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control12() {
            // Closes the site cell and opens the second cell, into which Label1 goes.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                        </td>\r\n                        <td>\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1235, 91, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control13 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control13() {
            // Label filled during data binding; ApplyStyleSheetSkin applies the page's stylesheet
            // theme first, so properties set afterwards, including the bound text, override the
            // skin.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label1";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control13);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1326, 80, false });
            return @__ctrl;
        }

        /// <summary>
        /// Sets the label to the row's WebName; Convert.ToString turns a null field into an empty
        /// string rather than throwing, unlike the direct ToString calls in the visibility
        /// handlers.
        /// </summary>
        public void __DataBinding__control13(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString(base.Eval("WebName"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control14 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control14() {
            // Closes the cell, row and table opened by __BuildControl__control8; it must stay the
            // last child of the node template.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1406, 98, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control15 方法。
        /// </summary>
        /// <returns>無傳回值。</returns>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control15(System.Web.UI.Control __ctrl) {
            // Builds one element view, a table.element with a start cell holding start and stop
            // links, a two-row properties table with edit and delete links and five labelled
            // values, and a process cell with two open links. Links meant for an open site and
            // those for a site that is not open sit in separate divs whose Visible flags come from
            // ViewModel.GetWebSiteIsOpen(WebID), so a bound element shows only one set. Children
            // are appended in document order, and the literals carry the table tags.
            System.Web.UI.LiteralControl @__ctrl16;
            @__ctrl16 = this.__BuildControl__control16();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl16);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl17;
            @__ctrl17 = this.__BuildControl__control17();
            @__parser1.AddParsedSubObject(@__ctrl17);
            System.Web.UI.LiteralControl @__ctrl21;
            @__ctrl21 = this.__BuildControl__control21();
            @__parser1.AddParsedSubObject(@__ctrl21);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl22;
            @__ctrl22 = this.__BuildControl__control22();
            @__parser1.AddParsedSubObject(@__ctrl22);
            System.Web.UI.LiteralControl @__ctrl26;
            @__ctrl26 = this.__BuildControl__control26();
            @__parser1.AddParsedSubObject(@__ctrl26);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl27;
            @__ctrl27 = this.__BuildControl__control27();
            @__parser1.AddParsedSubObject(@__ctrl27);
            System.Web.UI.LiteralControl @__ctrl31;
            @__ctrl31 = this.__BuildControl__control31();
            @__parser1.AddParsedSubObject(@__ctrl31);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl32;
            @__ctrl32 = this.__BuildControl__control32();
            @__parser1.AddParsedSubObject(@__ctrl32);
            System.Web.UI.LiteralControl @__ctrl36;
            @__ctrl36 = this.__BuildControl__control36();
            @__parser1.AddParsedSubObject(@__ctrl36);
            System.Web.UI.WebControls.Label @__ctrl37;
            @__ctrl37 = this.__BuildControl__control37();
            @__parser1.AddParsedSubObject(@__ctrl37);
            System.Web.UI.LiteralControl @__ctrl38;
            @__ctrl38 = this.__BuildControl__control38();
            @__parser1.AddParsedSubObject(@__ctrl38);
            System.Web.UI.WebControls.Label @__ctrl39;
            @__ctrl39 = this.__BuildControl__control39();
            @__parser1.AddParsedSubObject(@__ctrl39);
            System.Web.UI.LiteralControl @__ctrl40;
            @__ctrl40 = this.__BuildControl__control40();
            @__parser1.AddParsedSubObject(@__ctrl40);
            System.Web.UI.WebControls.Label @__ctrl41;
            @__ctrl41 = this.__BuildControl__control41();
            @__parser1.AddParsedSubObject(@__ctrl41);
            System.Web.UI.LiteralControl @__ctrl42;
            @__ctrl42 = this.__BuildControl__control42();
            @__parser1.AddParsedSubObject(@__ctrl42);
            System.Web.UI.WebControls.Label @__ctrl43;
            @__ctrl43 = this.__BuildControl__control43();
            @__parser1.AddParsedSubObject(@__ctrl43);
            System.Web.UI.LiteralControl @__ctrl44;
            @__ctrl44 = this.__BuildControl__control44();
            @__parser1.AddParsedSubObject(@__ctrl44);
            System.Web.UI.WebControls.Label @__ctrl45;
            @__ctrl45 = this.__BuildControl__control45();
            @__parser1.AddParsedSubObject(@__ctrl45);
            System.Web.UI.LiteralControl @__ctrl46;
            @__ctrl46 = this.__BuildControl__control46();
            @__parser1.AddParsedSubObject(@__ctrl46);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl47;
            @__ctrl47 = this.__BuildControl__control47();
            @__parser1.AddParsedSubObject(@__ctrl47);
            System.Web.UI.LiteralControl @__ctrl51;
            @__ctrl51 = this.__BuildControl__control51();
            @__parser1.AddParsedSubObject(@__ctrl51);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl52;
            @__ctrl52 = this.__BuildControl__control52();
            @__parser1.AddParsedSubObject(@__ctrl52);
            System.Web.UI.LiteralControl @__ctrl56;
            @__ctrl56 = this.__BuildControl__control56();
            @__parser1.AddParsedSubObject(@__ctrl56);
        }

        /// <summary>
        /// __BuildControl__control16 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control16() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            // Opens table.element, its first row and the start cell.
            @__ctrl.Text = "\r\n                <table class=\"element\">\r\n                    <tr>\r\n                        <td class=\"start\">\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1558, 141, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control17 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control17() {
            // div1 of the element template holds the start link: a literal, LinkButton1 and
            // another literal are appended inside it, so they render within the div and are hidden
            // with it when its Visible flag is false.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pretty medium success btn");
            System.Web.UI.LiteralControl @__ctrl18 = this.__BuildControl__control18();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl18);
            System.Web.UI.WebControls.LinkButton @__ctrl19 = this.__BuildControl__control19();
            @__parser1.AddParsedSubObject(@__ctrl19);
            System.Web.UI.LiteralControl @__ctrl20 = this.__BuildControl__control20();
            @__parser1.AddParsedSubObject(@__ctrl20);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control17);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1699, 414, false });
            return @__ctrl;
        }

        /// <summary>
        /// Shows the start div only when GetWebSiteIsOpen returns false for the row's WebID, so a
        /// site reported open gets no start link.
        /// </summary>
        public void __DataBinding__control17(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = !ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control18 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control18() {
            // Indentation before LinkButton1 inside the start div.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1834, 34, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control19 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control19() {
            // Start link: its text is the literal "[#List1]", and the data-processing attribute
            // with value true is rendered as an HTML attribute of the link. The OnClick attribute
            // holds the string EventBinding returns for the Click event and the handler name
            // ServerStartClick.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton1";
            @__ctrl.Text = "[#List1]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-processing", "true");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerStartClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control19);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 1868, 209, false });
            return @__ctrl;
        }

        /// <summary>
        /// Puts the row's WebID, formatted with the current culture, into CommandArgument, so each
        /// rendered link carries the identity of its own element; a null WebID gives an empty
        /// string.
        /// </summary>
        public void __DataBinding__control19(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control20 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control20() {
            // Closing indentation inside the start div.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2077, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control21 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control21() {
            // Whitespace between the start and stop divs.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2113, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control22 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control22() {
            // div2 holds the stop link, LinkButton2, and mirrors div1: __DataBinding__control22
            // shows it only when the site is open.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pretty medium danger btn");
            System.Web.UI.LiteralControl @__ctrl23 = this.__BuildControl__control23();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl23);
            System.Web.UI.WebControls.LinkButton @__ctrl24 = this.__BuildControl__control24();
            @__parser1.AddParsedSubObject(@__ctrl24);
            System.Web.UI.LiteralControl @__ctrl25 = this.__BuildControl__control25();
            @__parser1.AddParsedSubObject(@__ctrl25);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control22);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2143, 411, false });
            return @__ctrl;
        }

        /// <summary>
        /// Visible exactly when GetWebSiteIsOpen(WebID) is true, the opposite test to
        /// __DataBinding__control17; with WebID "5" reported open, div2 shows and div1 hides.
        /// </summary>
        public void __DataBinding__control22(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control23 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control23() {
            // Indentation before LinkButton2.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2276, 34, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control24 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control24() {
            // Stop link, set up like LinkButton1 with the same data-processing attribute, but
            // recorded through EventBinding with the handler name ServerStopClick.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton2";
            @__ctrl.Text = "[#List2]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-processing", "true");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerStopClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control24);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2310, 208, false });
            return @__ctrl;
        }

        /// <summary>
        /// Gives the stop link the same WebID command argument as the start link of its element.
        /// </summary>
        public void __DataBinding__control24(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control25 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control25() {
            // Closing indentation inside div2.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2518, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control26 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control26() {
            // Closes the start cell and opens a cell spanning two rows with a properties table;
            // its header cell shows the text "[#List3]" and opens a div.button for the edit and
            // delete divs, which __BuildControl__control36 closes.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                        </td>\r\n                        <td rowspan=\"2\">\r\n                            <table class=\"rounded gumbytable properties\">\r\n                                <thead>\r\n                                    <tr>\r\n                                        <th colspan=\"2\">[#List3]\r\n                                            <div class=\"button\">\r\n                                                ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2554, 413, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control27 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control27() {
            // div3 wraps the edit link; like the start div, it is shown only for a site that is
            // not open.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div3";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pretty primary btn");
            System.Web.UI.LiteralControl @__ctrl28 = this.__BuildControl__control28();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl28);
            System.Web.UI.WebControls.LinkButton @__ctrl29 = this.__BuildControl__control29();
            @__parser1.AddParsedSubObject(@__ctrl29);
            System.Web.UI.LiteralControl @__ctrl30 = this.__BuildControl__control30();
            @__parser1.AddParsedSubObject(@__ctrl30);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control27);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 2967, 443, false });
            return @__ctrl;
        }

        /// <summary>
        /// Same test as __DataBinding__control17, so edit is offered only while GetWebSiteIsOpen
        /// returns false.
        /// </summary>
        public void __DataBinding__control27(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = !ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control28 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control28() {
            // Indentation before LinkButton3.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                                    ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3095, 54, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control29 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control29() {
            // Edit link recorded with the handler name ServerEditClick; unlike the start and stop
            // links, it has no data-processing attribute.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton3";
            @__ctrl.Text = "[#List4]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerEditClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control29);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3149, 205, false });
            return @__ctrl;
        }

        /// <summary>
        /// Gives the edit link the row's WebID as its command argument.
        /// </summary>
        public void __DataBinding__control29(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control30 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control30() {
            // Closing indentation inside div3.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3354, 50, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control31 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control31() {
            // Whitespace between the edit and delete divs.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                                ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3410, 50, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control32 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control32() {
            // div4 wraps the delete link and, like div3, is hidden whenever the site is open.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div4";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pretty primary btn");
            System.Web.UI.LiteralControl @__ctrl33 = this.__BuildControl__control33();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl33);
            System.Web.UI.WebControls.LinkButton @__ctrl34 = this.__BuildControl__control34();
            @__parser1.AddParsedSubObject(@__ctrl34);
            System.Web.UI.LiteralControl @__ctrl35 = this.__BuildControl__control35();
            @__parser1.AddParsedSubObject(@__ctrl35);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control32);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3460, 489, false });
            return @__ctrl;
        }

        /// <summary>
        /// Visible when GetWebSiteIsOpen(WebID) is false, so an open site shows neither the edit
        /// link nor the delete link.
        /// </summary>
        public void __DataBinding__control32(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = !ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control33 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control33() {
            // Indentation before LinkButton4.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                                    ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3588, 54, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control34 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control34() {
            // Delete link recorded with ServerDeleteClick. OnClientClick shows a browser confirm
            // dialog first; when the user cancels, the script returns false and no postback is
            // sent, so the click reaches the server only after confirmation.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton4";
            @__ctrl.Text = "[#List5]";
            @__ctrl.OnClientClick = "return confirm(\'[#List6]\');";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerDeleteClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control34);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3642, 251, false });
            return @__ctrl;
        }

        /// <summary>
        /// Gives the delete link the row's WebID as its command argument.
        /// </summary>
        public void __DataBinding__control34(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control35 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control35() {
            // Closing indentation inside div4.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3893, 50, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control36 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control36() {
            // Closes div.button, the header cell, the header row and thead, then opens tbody and
            // its first row, whose left cell shows "[#List7]:" and whose right cell receives the
            // WebPath label.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                            </div>\r\n                                        </th>\r\n                                    </tr>\r\n                                </thead>\r\n                                <tbody>\r\n                                    <tr>\r\n                                        <td>[#List7]:</td>\r\n                                        <td>\r\n                                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 3949, 419, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control37 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control37() {
            // Label for WebPath, skinned from the page's stylesheet theme before its text is
            // bound.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label1";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control37);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 4368, 80, false });
            return @__ctrl;
        }

        /// <summary>
        /// Shows the row's WebPath; a null field gives an empty label.
        /// </summary>
        public void __DataBinding__control37(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString(base.Eval("WebPath"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control38 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control38() {
            // Ends the WebPath row and opens the row for the type value.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td>[#List8]:</td>\r\n                                        <td>\r\n                                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 4448, 284, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control39 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control39() {
            // Label for the site type; its binding handler fills it through GetWebTypeName rather
            // than with the raw field.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label2";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control39);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 4732, 107, false });
            return @__ctrl;
        }

        /// <summary>
        /// Passes the row's WebType, as a string, to the inherited GetWebTypeName and shows the
        /// result. The field must be non-null because ToString is called on it directly, while a
        /// null result from GetWebTypeName becomes an empty label.
        /// </summary>
        public void __DataBinding__control39(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString(GetWebTypeName(base.Eval("WebType").ToString()), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control40 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control40() {
            // Ends the type row and opens the row for HostName.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td>[#List9]:</td>\r\n                                        <td>\r\n                                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 4839, 284, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control41 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control41() {
            // Label for HostName.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label3";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control41);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 5123, 81, false });
            return @__ctrl;
        }

        /// <summary>
        /// Shows the row's HostName, or an empty label when the field is null.
        /// </summary>
        public void __DataBinding__control41(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString(base.Eval("HostName"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control42 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control42() {
            // Ends the host row and opens the row for Port.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td>[#List10]:</td>\r\n                                        <td>\r\n                                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 5204, 285, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control43 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control43() {
            // Label for Port.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label4";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control43);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 5489, 77, false });
            return @__ctrl;
        }

        /// <summary>
        /// Shows Port through Convert.ToString with the current culture; a numeric 8080, for
        /// example, is shown as "8080".
        /// </summary>
        public void __DataBinding__control43(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString(base.Eval("Port"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control44 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control44() {
            // Ends the port row and opens the row for DefaultFile.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td>[#List11]:</td>\r\n                                        <td>\r\n                                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 5566, 285, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control45 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControl__control45() {
            // Label for DefaultFile; its binding handler chooses a fallback text when the field is
            // empty.
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label5";
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control45);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 5851, 165, false });
            return @__ctrl;
        }

        /// <summary>
        /// Evaluates DefaultFile twice: a non-empty string form is shown as it is, and an empty one
        /// is replaced by the fixed text "[#List12]". For example, "index.html" shows as
        /// "index.html" and "" shows "[#List12]"; the field must be non-null because ToString is
        /// called on the Eval result directly.
        /// </summary>
        public void __DataBinding__control45(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.Label)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Text = System.Convert.ToString((!string.IsNullOrEmpty(base.Eval("DefaultFile").ToString()) ? base.Eval("DefaultFile").ToString() : "[#List12]"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control46 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control46() {
            // Closes tbody, the properties table and its two-row cell, ends the first row, and
            // opens a second row whose process cell holds the two open links.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                        </td>\r\n                                    </tr>\r\n                                </tbody>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td class=\"process\">\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6016, 330, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control47 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control47() {
            // div5 wraps the open-home-page link and, unlike the start, edit and delete divs, is
            // shown only while the site is open.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div5";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn pill-right default");
            System.Web.UI.LiteralControl @__ctrl48 = this.__BuildControl__control48();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl48);
            System.Web.UI.WebControls.LinkButton @__ctrl49 = this.__BuildControl__control49();
            @__parser1.AddParsedSubObject(@__ctrl49);
            System.Web.UI.LiteralControl @__ctrl50 = this.__BuildControl__control50();
            @__parser1.AddParsedSubObject(@__ctrl50);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control47);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6346, 395, false });
            return @__ctrl;
        }

        /// <summary>
        /// Visible when GetWebSiteIsOpen(WebID) is true, the same test as for div2.
        /// </summary>
        public void __DataBinding__control47(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control48 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control48() {
            // Indentation before LinkButton5.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6477, 34, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control49 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control49() {
            // Link recorded through EventBinding with the handler name ServerOpenHomePageClick.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton5";
            @__ctrl.Text = "[#List13]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerOpenHomePageClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control49);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6511, 194, false });
            return @__ctrl;
        }

        /// <summary>
        /// Gives the link the row's WebID as its command argument.
        /// </summary>
        public void __DataBinding__control49(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control50 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control50() {
            // Closing indentation inside div5.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6705, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control51 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control51() {
            // Places an empty div.blank between the two process links; it is plain markup, so it
            // renders whatever the site's state.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            <div class=\"blank\"></div>\r\n                            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6741, 85, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control52 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control52() {
            // div6 wraps the open-file-path link and follows the same open-only rule as div5.
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "div6";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn pill-right default");
            System.Web.UI.LiteralControl @__ctrl53 = this.__BuildControl__control53();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl53);
            System.Web.UI.WebControls.LinkButton @__ctrl54 = this.__BuildControl__control54();
            @__parser1.AddParsedSubObject(@__ctrl54);
            System.Web.UI.LiteralControl @__ctrl55 = this.__BuildControl__control55();
            @__parser1.AddParsedSubObject(@__ctrl55);
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control52);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6826, 395, false });
            return @__ctrl;
        }

        /// <summary>
        /// Visible when GetWebSiteIsOpen(WebID) reports the site open.
        /// </summary>
        public void __DataBinding__control52(object sender, System.EventArgs e) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlGenericControl)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.Visible = ViewModel.GetWebSiteIsOpen(base.Eval("WebID").ToString());
        }

        /// <summary>
        /// __BuildControl__control53 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control53() {
            // Indentation before LinkButton6.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                                ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6957, 34, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control54 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControl__control54() {
            // Link recorded through EventBinding with the handler name ServerOpenFilePathClick.
            global::System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.LinkButton();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton6";
            @__ctrl.Text = "[#List14]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.LinkButton), "Click", "ServerOpenFilePathClick"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control54);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 6991, 194, false });
            return @__ctrl;
        }

        /// <summary>
        /// Gives the link the row's WebID as its command argument.
        /// </summary>
        public void __DataBinding__control54(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = ((System.Web.UI.WebControls.LinkButton)(sender));
            System.Web.UI.Control __container;
            __container = @__ctrl.BindingContainer;
            @__ctrl.CommandArgument = System.Convert.ToString(base.Eval("WebID"), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// __BuildControl__control55 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control55() {
            // Closing indentation inside div6.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                            ";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7185, 30, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control56 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control56() {
            // Closes the process cell, the second row and the table.element opened by
            // __BuildControl__control16; it must stay the last child of the element template.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7221, 98, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control57 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control57() {
            // Opens div.newsite and a styled inner div that Button1 is placed in.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n        <div class=\"newsite\">\r\n            <div class=\"pretty medium default btn\">\r\n                ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7370, 102, true });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlButton1 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlButton1() {
            // Creates the new-site button once per panel template, outside the accordion, stores
            // it in Button1 and records NewWebSiteClick through EventBinding. It has no
            // data-binding handler and no command argument, because it belongs to no element.
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.Button1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Button1";
            @__ctrl.Text = "[#List15]";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("OnClick", System.Convert.ToString((object)global::System.Web.UI.ViewModel.EventBinding(this, @__ctrl, typeof(global::System.Web.UI.WebControls.Button), "Click", "NewWebSiteClick"), System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7472, 102, false });
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControl__control58 方法。
        /// </summary>
        /// <remarks>
        /// 自動產生的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control58() {
            // Closes the two newsite divs opened by __BuildControl__control57 and adds a line
            // break after them.
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl();
            @__ctrl.Text = "\r\n            </div>\r\n        </div>\r\n        <br />\r\n    ";
            @__ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 7574, 58, true });
            return @__ctrl;
        }

        /// <summary>
        /// Set once when the class's static fields are initialized and shared by all instances; it
        /// is null when the tracing helper or its SetTraceData method is absent, and then every
        /// trace call is skipped.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
        /// <summary>
        /// Sets the app-relative path of this control's markup, which the base template control
        /// uses to resolve relative paths, then sets the static __initialized flag on first
        /// construction. Child controls are not built here but in FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public view_serverlist_ascx() {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/View/ServerList.ascx";
            if ((global::ASP.view_serverlist_ascx.__initialized == false)) {
                global::ASP.view_serverlist_ascx.__initialized = true;
            }
        }

        /// <summary>
        /// Runs the base initialization first, then builds the control tree into this instance, so
        /// StyleLink1 and UpdatePanel1 are assigned as soon as this returns; the template members
        /// follow once the panel instantiates its content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}
