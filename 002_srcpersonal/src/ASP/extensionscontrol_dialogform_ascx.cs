/*
 * Builds the control tree of the dialog user control at ~/ExtensionsControl/DialogForm.ascx. It
 * derives from ExtensionsControl_DialogForm and adds no behaviour of its own. FrameworkInitialize
 * calls __BuildControlTree, which adds a stylesheet link and a conditional UpdatePanel. That
 * panel's template, when it runs, builds a fixed-size dialog panel laid out as a two-row HTML
 * table, a hidden target panel, a ModalPopupExtender and a RoundedCornersExtender. The top row
 * holds a drag strip with a Label in its own UpdatePanel and a close LinkButton; the bottom row
 * holds a PlaceHolder in a second UpdatePanel. Each builder stores its control in a field, adds
 * children in markup order, and passes the control to an optional tracing helper that is looked up
 * once by reflection.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using System.Data.SqlClient;
    using System.ServiceModel;
    using SyleZo.Service.Client;
    using SyleZo.Information;

    /// <summary>
    /// The fields assigned below, such as Panel1, Label1 and PlaceHolder1, and the
    /// LinkButton1_Click handler are not declared in this class, so they come from
    /// ExtensionsControl_DialogForm; this class only creates and wires the controls.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_dialogform_ascx : global::ExtensionsControl_DialogForm {
        
        /// <summary>
        /// The field is static, so it is shared by every instance in the AppDomain. It flips to
        /// true when the first instance is constructed and then stays true.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public extensionscontrol_dialogform_ascx() {
            // Records the control's own app-relative path, which ASP.NET uses as the base when it
            // resolves relative URLs for this control.
            this.AppRelativeVirtualPath = "~/ExtensionsControl/DialogForm.ascx";
            // The check and the set are not locked. Two threads constructing at once can both see
            // false, but both then write the same true, so the outcome is the same.
            if ((global::ASP.extensionscontrol_dialogform_ascx.__initialized == false)) {
                global::ASP.extensionscontrol_dialogform_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the nested stylesheet-link user control, stores it in StyleLink1 and points its
        /// CssUrl at the dialog stylesheet. It is the first child added to this control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_stylelink_ascx __BuildControlStyleLink1() {
            global::ASP.extensionscontrol_stylelink_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_stylelink_ascx();
            this.StyleLink1 = @__ctrl;
            // InitializeAsUserControl binds the child user control to this page before its ID and
            // CssUrl are assigned, so it goes through the same setup as a user control declared in
            // markup.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "StyleLink1";
            @__ctrl.CssUrl = "~/Content/ExtensionsControl/DialogForm.css";
            // Trace payload: slot 0 holds the control, slot 1 stays null and slots 2 to 4 carry
            // values passed on unchanged. Every builder in this class builds the same five-slot
            // array; the last slot is true for each LiteralControl and false for the other
            // controls.
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 197;
            pageInspectorParameterArray[3] = 100;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Finds a public method by name on the helper type named in the assembly-qualified string.
        /// Type.GetType is called with throwOnError and ignoreCase both false, so a missing
        /// assembly or type yields null instead of an exception.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            System.Type helpersType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, " +
                    "Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=12.3.0.0, Culture=neutr" +
                    "al, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            // When the type was found, GetMethod returns the named public method, or null if there
            // is none. Either way a null result disables tracing without any error.
            if ((helpersType != null)) {
                return helpersType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Forwards one control's payload to the helper as a static call, which is why the target
        /// is null. When the lookup failed the call is skipped, so builders can call this without
        /// checking first.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((global::ASP.extensionscontrol_dialogform_ascx.__PageInspector_SetTraceDataMethod != null)) {
                global::ASP.extensionscontrol_dialogform_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Builds the line break that separates StyleLink1 from UpdatePanel1 at the root level.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control2() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 297;
            pageInspectorParameterArray[3] = 2;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the leading whitespace of UpdatePanel1's template, which is the first child that
        /// __BuildControl__control3 adds before Panel1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control4() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            // Literals built inside a template have TemplateControl set to this user control,
            // because they are added to a template container rather than directly under this
            // control.
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 397;
            pageInspectorParameterArray[3] = 10;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens the dialog's table and its top cell. The top cell is closed in __control15 and the
        /// table in __control19, so these three literals must change together to keep the HTML
        /// balanced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control5() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n            <table class=\"boxTable\" style=\"border-collapse: collapse;\">\r\n                <tr>\r\n        " +
                            "            <td class=\"top\">\r\n                        ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 492;
            pageInspectorParameterArray[3] = 159;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that comes before Panel3 inside the drag strip Panel2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control6() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                            ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 689;
            pageInspectorParameterArray[3] = 30;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that comes before UpdatePanel3 inside Panel3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control7() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                                ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 772;
            pageInspectorParameterArray[3] = 34;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace before Label1 in UpdatePanel3's template. Like Label1, it exists
        /// only after that template has run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control9() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                                        ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 955;
            pageInspectorParameterArray[3] = 42;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the top-row Label and stores it in Label1. Because UpdatePanel3's template
        /// builds it, Label1 stays null until that template is instantiated, so code that reads the
        /// field earlier gets null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControlLabel1() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Applies the page theme's skin for Label before the ID is assigned, in the same order
            // the other skinnable controls here use.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label1";
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 997;
            pageInspectorParameterArray[3] = 50;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that follows Label1 in UpdatePanel3's template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control10() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                                    ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1047;
            pageInspectorParameterArray[3] = 38;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for UpdatePanel3. Each time it runs it adds whitespace, Label1 and
        /// whitespace to the container it receives, in that order. Because it reassigns Label1,
        /// running the template again would point the field at the newer Label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control8(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control9();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Label __ctrl2 = @__BuildControlLabel1();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control10();
            __parser.AddParsedSubObject(__ctrl3);
        }
        
        /// <summary>
        /// Creates the UpdatePanel around the top-row label. The template method is only wrapped in
        /// a CompiledTemplateBuilder here and runs later, when the panel builds its content. In
        /// Conditional mode the panel re-renders during a partial postback only for its own
        /// triggers, for postbacks from its children, or when Update is called.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel __BuildControlUpdatePanel3() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel3 = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control8));
            @__ctrl.ID = "UpdatePanel3";
            @__ctrl.UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 806;
            pageInspectorParameterArray[3] = 349;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that follows UpdatePanel3 inside Panel3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control11() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                            ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1155;
            pageInspectorParameterArray[3] = 30;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Panel3, the top-row strip with class "handle" that holds UpdatePanel3.
        /// RoundedCornersExtender1 finds this panel by the string "Panel3", so renaming the ID also
        /// means changing that TargetControlID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlPanel3() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.Panel3 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel3";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "handle");
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control7();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.UpdatePanel __ctrl2 = @__BuildControlUpdatePanel3();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control11();
            __parser.AddParsedSubObject(__ctrl3);
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 719;
            pageInspectorParameterArray[3] = 478;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace between Panel3 and LinkButton1 inside Panel2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control12() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                            ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1197;
            pageInspectorParameterArray[3] = 30;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the inner markup of the close link, an empty div, so the link has no text of its
        /// own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control13() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                                <div></div>\r\n                            ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1351;
            pageInspectorParameterArray[3] = 75;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the close link with class handleClose. Setting CausesValidation to false means a
        /// click posts back without running the page's validators, so it still works when other
        /// fields on the page fail validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.LinkButton __BuildControlLinkButton1() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            this.LinkButton1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButton1";
            @__ctrl.CssClass = "handleClose";
            @__ctrl.CausesValidation = false;
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control13();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // LinkButton1_Click is subscribed to Click before the button enters the tree, so the
            // postback event raised by the button reaches that handler.
            @__ctrl.Click += new System.EventHandler(this.LinkButton1_Click);
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1227;
            pageInspectorParameterArray[3] = 216;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that follows LinkButton1 inside Panel2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control14() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                        ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1443;
            pageInspectorParameterArray[3] = 26;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Panel2, the top-cell container holding Panel3 and then LinkButton1.
        /// ModalPopupExtender1 names it by ID as the popup's drag handle, so dragging this strip
        /// moves Panel1, and its ID must match PopupDragHandleControlID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlPanel2() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.Panel2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel2";
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control6();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Panel __ctrl2 = @__BuildControlPanel3();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control12();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.LinkButton __ctrl4 = @__BuildControlLinkButton1();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.LiteralControl __ctrl5 = @__BuildControl__control14();
            __parser.AddParsedSubObject(__ctrl5);
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 651;
            pageInspectorParameterArray[3] = 830;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the top cell and row and opens the bottom cell, which places UpdatePanel2 in the
        /// second row of the table opened by __control5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control15() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n          " +
                            "          <td class=\"bottom\">\r\n                        ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1481;
            pageInspectorParameterArray[3] = 139;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace before PlaceHolder1 in UpdatePanel2's template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control17() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                                ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1742;
            pageInspectorParameterArray[3] = 34;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the PlaceHolder in the bottom cell and stores it in PlaceHolder1. No children
        /// are added to it here, so it renders nothing until something is added. Like Label1, the
        /// field is null until UpdatePanel2's template runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlPlaceHolder1() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolder1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "PlaceHolder1";
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1776;
            pageInspectorParameterArray[3] = 68;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace that follows PlaceHolder1 in UpdatePanel2's template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control18() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                            ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1844;
            pageInspectorParameterArray[3] = 30;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for UpdatePanel2. It adds whitespace, PlaceHolder1 and whitespace, in
        /// that order, to the container it receives.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control16(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control17();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.PlaceHolder __ctrl2 = @__BuildControlPlaceHolder1();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control18();
            __parser.AddParsedSubObject(__ctrl3);
        }
        
        /// <summary>
        /// Creates the conditional UpdatePanel for the bottom cell and defers PlaceHolder1 to its
        /// template. It refreshes independently of UpdatePanel3, so the bottom cell and the top-row
        /// label can be re-rendered separately.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel __BuildControlUpdatePanel2() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel2 = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control16));
            @__ctrl.ID = "UpdatePanel2";
            @__ctrl.UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1620;
            pageInspectorParameterArray[3] = 316;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the bottom cell, the bottom row and the table that __control5 opened.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control19() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 1936;
            pageInspectorParameterArray[3] = 82;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Panel1, the dialog box itself: class "dialog", 300 by 200 pixels.
        /// ModalPopupExtender1 shows it as the popup through PopupControlID "Panel1", so that ID
        /// must stay as it is.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlPanel1() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.Panel1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel1";
            @__ctrl.CssClass = "dialog";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(300, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(200, System.Web.UI.WebControls.UnitType.Pixel);
            // Children go in strict markup order: table opening, Panel2, row break, UpdatePanel2,
            // table closing. Reordering these calls would put controls outside their cells or
            // leave the tags unbalanced.
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control5();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Panel __ctrl2 = @__BuildControlPanel2();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control15();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.UpdatePanel __ctrl4 = @__BuildControlUpdatePanel2();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.LiteralControl __ctrl5 = @__BuildControl__control19();
            __parser.AddParsedSubObject(__ctrl5);
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 407;
            pageInspectorParameterArray[3] = 1623;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace between Panel1 and Panel4 in UpdatePanel1's template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control20() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2030;
            pageInspectorParameterArray[3] = 10;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the only content of Panel4, a line break with indentation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control21() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2105;
            pageInspectorParameterArray[3] = 10;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Panel4, which holds only whitespace and is hidden by an inline style. It is
        /// ModalPopupExtender1's TargetControlID, so the extender is attached to an element the
        /// user can't see or click, and no visible control in this tree opens the popup by
        /// clicking.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlPanel4() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.Panel4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel4";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "visibility: hidden");
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control21();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2040;
            pageInspectorParameterArray[3] = 87;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace between Panel4 and ModalPopupExtender1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control22() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2127;
            pageInspectorParameterArray[3] = 10;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the modal popup extender, which links Panel4 as target, Panel1 as popup and
        /// Panel2 as drag handle by ID strings rather than by references, so renaming any of these
        /// panels requires matching edits here. The dialogBackground class styles the layer behind
        /// the popup, and DropShadow adds a shadow to Panel1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private AjaxControlToolkit.ModalPopupExtender __BuildControlModalPopupExtender1() {
            AjaxControlToolkit.ModalPopupExtender @__ctrl;
            @__ctrl = new AjaxControlToolkit.ModalPopupExtender();
            this.ModalPopupExtender1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ModalPopupExtender1";
            @__ctrl.BackgroundCssClass = "dialogBackground";
            @__ctrl.TargetControlID = "Panel4";
            @__ctrl.PopupControlID = "Panel1";
            @__ctrl.PopupDragHandleControlID = "Panel2";
            @__ctrl.DropShadow = true;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2137;
            pageInspectorParameterArray[3] = 267;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whitespace between the two extenders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control23() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2404;
            pageInspectorParameterArray[3] = 10;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the extender that rounds only the top corners of Panel3 with a 5-pixel radius.
        /// Like the popup extender, it finds its target by ID string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private AjaxControlToolkit.RoundedCornersExtender __BuildControlRoundedCornersExtender1() {
            AjaxControlToolkit.RoundedCornersExtender @__ctrl;
            @__ctrl = new AjaxControlToolkit.RoundedCornersExtender();
            this.RoundedCornersExtender1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RoundedCornersExtender1";
            @__ctrl.TargetControlID = "Panel3";
            @__ctrl.Radius = 5;
            @__ctrl.Corners = AjaxControlToolkit.BoxCorners.Top;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2414;
            pageInspectorParameterArray[3] = 145;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the final whitespace in UpdatePanel1's template, after RoundedCornersExtender1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control24() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n    ");
            @__ctrl.TemplateControl = this;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2559;
            pageInspectorParameterArray[3] = 6;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Template method for UpdatePanel1, which holds the whole dialog. It adds Panel1, Panel4,
        /// ModalPopupExtender1 and RoundedCornersExtender1, with whitespace between them, to the
        /// container it receives; the extenders follow the panels they name. Every field these
        /// builders assign, such as Panel1 through Panel4, is set only once this template runs.
        /// Label1 and PlaceHolder1 also wait for their own inner templates.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControl__control3(System.Web.UI.Control __ctrl) {
            System.Web.UI.LiteralControl __ctrl1 = @__BuildControl__control4();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Panel __ctrl2 = @__BuildControlPanel1();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.LiteralControl __ctrl3 = @__BuildControl__control20();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.Panel __ctrl4 = @__BuildControlPanel4();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.LiteralControl __ctrl5 = @__BuildControl__control22();
            __parser.AddParsedSubObject(__ctrl5);
            AjaxControlToolkit.ModalPopupExtender __ctrl6 = @__BuildControlModalPopupExtender1();
            __parser.AddParsedSubObject(__ctrl6);
            System.Web.UI.LiteralControl __ctrl7 = @__BuildControl__control23();
            __parser.AddParsedSubObject(__ctrl7);
            AjaxControlToolkit.RoundedCornersExtender __ctrl8 = @__BuildControlRoundedCornersExtender1();
            __parser.AddParsedSubObject(__ctrl8);
            System.Web.UI.LiteralControl __ctrl9 = @__BuildControl__control24();
            __parser.AddParsedSubObject(__ctrl9);
        }
        
        /// <summary>
        /// Creates the outer conditional UpdatePanel. The panels and both extenders all live inside
        /// it, so a partial postback that refreshes UpdatePanel1 re-renders the popup together with
        /// its target and drag handle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel __BuildControlUpdatePanel1() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control3));
            @__ctrl.ID = "UpdatePanel1";
            @__ctrl.UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 299;
            pageInspectorParameterArray[3] = 2304;
            pageInspectorParameterArray[4] = false;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the trailing line break at the root, after UpdatePanel1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.LiteralControl __BuildControl__control25() {
            System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.LiteralControl("\r\n");
            object[] pageInspectorParameterArray = new object[5];
            pageInspectorParameterArray[0] = @__ctrl;
            pageInspectorParameterArray[2] = 2603;
            pageInspectorParameterArray[3] = 2;
            pageInspectorParameterArray[4] = true;
            this.__PageInspector_SetTraceData(pageInspectorParameterArray);
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds this control's four top-level children in order: StyleLink1, a line break,
        /// UpdatePanel1 and a line break. Only these four are created immediately; everything else
        /// waits for UpdatePanel1's template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.extensionscontrol_dialogform_ascx __ctrl) {
            global::ASP.extensionscontrol_stylelink_ascx __ctrl1 = @__BuildControlStyleLink1();
            // Each parent receives its children through IParserAccessor.AddParsedSubObject, the
            // same path parsed markup uses; for a plain Control this appends the child to its
            // Controls collection.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.LiteralControl __ctrl2 = @__BuildControl__control2();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.UpdatePanel __ctrl3 = @__BuildControlUpdatePanel1();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.LiteralControl __ctrl4 = @__BuildControl__control25();
            __parser.AddParsedSubObject(__ctrl4);
        }
        
        /// <summary>
        /// Called once per instance when the framework sets the control up. The base call runs
        /// first so the control is ready before __BuildControlTree attaches children, and
        /// StyleLink1 and UpdatePanel1 are assigned during this call.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
        /// <summary>
        /// A static field initializer runs with the type initializer, which completes before any
        /// static field is first read. The constructor reads __initialized, so every builder sees
        /// this value already set: the SetTraceData method, or null when the helper can't be found.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = global::ASP.extensionscontrol_dialogform_ascx.__PageInspector_LoadHelper("SetTraceData");
    }
}
