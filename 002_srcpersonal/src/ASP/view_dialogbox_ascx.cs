/*
 * Builds the child controls of the dialog-box user control. FrameworkInitialize calls
 * __BuildControlTree, which adds a conditional UpdatePanel and a trailing newline literal. The
 * panel's content template places a view-model control and PluralHolder1 between whitespace
 * literals, and PluralHolder1's own HolderTemplate holds a DialogForm with ID DialogForm1. Both
 * templates are CompiledTemplateBuilder wrappers around build methods, so their children are
 * created only when the owning control instantiates the template into a container. Each built
 * control is passed to an optional tracing helper found by reflection, and the trace calls do
 * nothing when that helper is missing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using __ASP;
using Extensions;
using ASP;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_dialogbox_ascx : global::View_DialogBox
    {
        
        /// <summary>
        /// The first construction sets this static flag, and nothing in this class reads it.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public view_dialogbox_ascx() {
            // Records the control's app-relative source path, from which the control's source
            // directory, and so relative URLs inside it, are resolved.
            this.AppRelativeVirtualPath = "~/View/DialogBox.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the whitespace literal placed before ViewModel in the UpdatePanel template, and
        /// TemplateControl ties it to this user control. The fixed numbers and flag in the trace
        /// array go to the helper unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control3() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n        ");
            __ctrl.TemplateControl = this;
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 293, 10, true });
            return __ctrl;
        }
        
        /// <summary>
        /// Type.GetType with throwOnError false returns null when the named assembly or type cannot
        /// be loaded, so this method returns null instead of throwing. GetMethod likewise returns
        /// null if no public method has that name.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(
                        string helperName) {
            global::System.Type helpers = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=12.3.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helpers != null) {
                return helpers.GetMethod(helperName);
            }
            return null;
        }

        /// <summary>
        /// The helper is looked up once, when the type is first initialized, and all instances
        /// share it. A null value switches tracing off.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = 
                        __PageInspector_LoadHelper("SetTraceData");

        /// <summary>
        /// Invokes the helper as a static method (null target) with the given array. With no helper
        /// the call is a no-op, so every build method can call it unconditionally.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters)
        {
            if (@__PageInspector_SetTraceDataMethod != null) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// Stores the new control in the ViewModel field before initializing it, so the field and
        /// the tree hold the same instance. InitializeAsUserControl ties it to this control's Page
        /// before its ID is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.viewmodel_dialogbox_ascx @__BuildControlViewModel() {
            global::ASP.viewmodel_dialogbox_ascx @__ctrl;
            @__ctrl = new global::ASP.viewmodel_dialogbox_ascx();
            this.ViewModel = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ViewModel";
            __PageInspector_SetTraceData(new object[] { @__ctrl, null, 303, 47, false });
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control4() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n        ");
            __ctrl.TemplateControl = this;
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 350, 10, true });
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control6() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                ");
            __ctrl.TemplateControl = this;
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 441, 18, true });
            return __ctrl;
        }

        /// <summary>
        /// DialogForm1 is the ID that View_DialogBox.GetOrCreateIdlenessDialogForm passes to
        /// FindControl in each PluralHolder1 item. Renaming it makes that lookup return null, and
        /// the following LoadControlPath access then throws NullReferenceException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_dialogform_ascx @__BuildControl__control7() {
            global::ASP.extensionscontrol_dialogform_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_dialogform_ascx();
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "DialogForm1";
            __PageInspector_SetTraceData(new object[] { @__ctrl, null, 459, 49, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control8() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n            ");
            __ctrl.TemplateControl = this;
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 508, 14, true });
            return __ctrl;
        }
        
        /// <summary>
        /// This build method backs PluralHolder1's HolderTemplate. Through
        /// IParserAccessor.AddParsedSubObject it fills the container it is given with a literal, a
        /// new DialogForm1 and another literal, in render order. Each call creates fresh controls,
        /// so every instantiated container gets its own DialogForm1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control5(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = @__BuildControl__control6();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl7);
            global::ASP.extensionscontrol_dialogform_ascx @__ctrl8;
            @__ctrl8 = @__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = @__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl9);
        }
        
        /// <summary>
        /// HolderTemplate wraps __BuildControl__control5 in a CompiledTemplateBuilder, so no
        /// DialogForm exists until PluralHolder1 instantiates the template.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_pluralholder_ascx @__BuildControlPluralHolder1() {
            global::ASP.extensionscontrol_pluralholder_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_pluralholder_ascx();
            this.PluralHolder1 = @__ctrl;
            @__ctrl.HolderTemplate = ((global::System.Web.UI.ITemplate)(new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control5))));
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PluralHolder1";
            __PageInspector_SetTraceData(new object[] { @__ctrl, null, 360, 207, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control9() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n    ");
            __ctrl.TemplateControl = this;
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 567, 6, true });
            return __ctrl;
        }
        
        /// <summary>
        /// This build method backs UpdatePanel1's ContentTemplate. It adds, in order, a literal,
        /// the ViewModel control, a literal, PluralHolder1 and a final literal to the given
        /// container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = @__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl5);
            global::ASP.viewmodel_dialogbox_ascx @__ctrl6;
            @__ctrl6 = @__BuildControlViewModel();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = @__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::ASP.extensionscontrol_pluralholder_ascx @__ctrl8;
            @__ctrl8 = @__BuildControlPluralHolder1();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = @__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl9);
        }
        
        /// <summary>
        /// Conditional mode means a partial postback refreshes this panel only when one of its
        /// triggers fires or Update() is called. View_DialogBox calls Update() after adding a
        /// PluralHolder1 item.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
            global::System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new global::System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.ContentTemplate = ((global::System.Web.UI.ITemplate)(new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2))));
            @__ctrl.ID = "UpdatePanel1";
            @__ctrl.UpdateMode = global::System.Web.UI.UpdatePanelUpdateMode.Conditional;
            __PageInspector_SetTraceData(new object[] { @__ctrl, null, 195, 416, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control10() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n");
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 611, 2, true });
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the root of the tree: UpdatePanel1 first, then a newline literal, added to this
        /// control in that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(@view_dialogbox_ascx @__ctrl) {
            global::System.Web.UI.UpdatePanel @__ctrl1;
            @__ctrl1 = @__BuildControlUpdatePanel1();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = @__BuildControl__control10();
            @__parser.AddParsedSubObject(@__ctrl2);
        }
        
        /// <summary>
        /// The base call runs first and then the whole tree is built, so fields such as
        /// UpdatePanel1 and PluralHolder1 are set before the View_DialogBox handlers run.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
