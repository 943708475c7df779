/*
 * Builds the processing user control. FrameworkInitialize adds a StyleLink control for
 * "~/Content/Processing.css" followed by one literal of fixed markup: two nested div elements with
 * ids processing and loading. Built controls go to the same optional reflection-based tracing
 * helper as in the dialog-box control, which does nothing when the helper type is missing.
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
    public class view_processing_ascx : global::View_Processing
    {
        
        /// <summary>
        /// The first constructor call sets this static flag, and nothing else here reads it.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public view_processing_ascx() {
            // App-relative source path of this control, used when resolving relative URLs within
            // it.
            this.AppRelativeVirtualPath = "~/View/Processing.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns null rather than throwing when the helper type or method cannot be found,
        /// because throwOnError is false and GetMethod returns null for an unknown name.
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
        /// Resolved once per type. A null value makes every trace call a no-op.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = 
                        __PageInspector_LoadHelper("SetTraceData");

        private void __PageInspector_SetTraceData(object[] parameters)
        {
            if (@__PageInspector_SetTraceDataMethod != null) {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        /// <summary>
        /// Sets the StyleLink1 field to this instance and gives it the stylesheet path through
        /// CssUrl, where "~" stands for the application root.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.extensionscontrol_stylelink_ascx @__BuildControlStyleLink1() {
            global::ASP.extensionscontrol_stylelink_ascx @__ctrl;
            @__ctrl = new global::ASP.extensionscontrol_stylelink_ascx();
            this.StyleLink1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "StyleLink1";
            @__ctrl.CssUrl = "~/Content/Processing.css";
            __PageInspector_SetTraceData(new object[] { @__ctrl, null, 110, 81, false });
            return @__ctrl;
        }

        /// <summary>
        /// The markup string is emitted exactly as written, including its line breaks.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control2() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n<div id=\"processing\">\r\n    <div id=\"loading\">\r\n        <div></div>\r\n    </div>\r\n</div>\r\n\r\n");
            __PageInspector_SetTraceData(new object[] { __ctrl, null, 191, 92, true });
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(@view_processing_ascx @__ctrl) {
            global::ASP.extensionscontrol_stylelink_ascx @__ctrl1;
            @__ctrl1 = @__BuildControlStyleLink1();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = @__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
        }
        
        /// <summary>
        /// Builds the tree right after base initialization, so StyleLink1 is set before
        /// View_Processing.Page_Load runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
