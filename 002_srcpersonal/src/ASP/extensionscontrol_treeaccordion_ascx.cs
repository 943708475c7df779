/*
 * Builds the control tree for ~/ExtensionsControl/TreeAccordion.ascx on top of
 * ExtensionsControl_TreeAccordion. FrameworkInitialize adds an UpdatePanel and a trailing literal
 * to this control. The panel's content template, __BuildControl__control2, puts a PlaceHolder
 * between two whitespace literals in the panel's container. The panel and the placeholder are
 * stored in the base class fields UpdatePanel1 and PlaceHolder1. Every builder reports its control
 * to a Page Inspector tracing helper resolved once by reflection, and that call does nothing when
 * the helper is not available.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class extensionscontrol_treeaccordion_ascx : global::ExtensionsControl_TreeAccordion {
     /// <summary>
     /// Set to true by the first instance constructed; no shown code reads it.
     /// </summary>
     private static bool @__initialized;
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public extensionscontrol_treeaccordion_ascx() {
     this.AppRelativeVirtualPath = "~/ExtensionsControl/TreeAccordion.ascx";
     if ((@__initialized == false)) {
    @__initialized = true;
     }
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Reliability", "CA2000:Dispose objects before losing scope", Justification="It gets disposed in the control\'s Dispose method")]
    private System.Web.UI.LiteralControl @__BuildControl__control3() {
     System.Web.UI.LiteralControl @__ctrl;
     @__ctrl = new System.Web.UI.LiteralControl(@"
        ");
     @__ctrl.TemplateControl = this;
     // The control and fixed values go to the tracing helper only; building continues the same way
     // whether or not tracing is present.
     this.__PageInspector_SetTraceData(new object[] {@__ctrl, null, 232, 10, true});
     return @__ctrl;
    }
     /// <summary>
     /// Type.GetType with throwOnError false returns null when the tracing assembly or type cannot
     /// be loaded, and then this method returns null as well instead of throwing.
     /// </summary>
     private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
      global::System.Type helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=12.3.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
      if ((helperType != null)) {
     return helperType.GetMethod(helperName);
      }
      return null;
     }
     /// <summary>
     /// Static invocation (null target) of the cached helper; it is skipped entirely when the
     /// lookup failed.
     /// </summary>
     private void __PageInspector_SetTraceData(object[] parameters) {
      if ((global::ASP.extensionscontrol_treeaccordion_ascx.__PageInspector_SetTraceDataMethod != null)) {
     global::ASP.extensionscontrol_treeaccordion_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
      }
     }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlPlaceHolder1() {
     global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
     @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
     this.PlaceHolder1 = @__ctrl;
     @__ctrl.TemplateControl = this;
     @__ctrl.ID = "PlaceHolder1";
     this.__PageInspector_SetTraceData(new object[] {@__ctrl, null, 242, 68, false});
     return @__ctrl;
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Reliability", "CA2000:Dispose objects before losing scope", Justification="It gets disposed in the control\'s Dispose method")]
    private System.Web.UI.LiteralControl @__BuildControl__control4() {
     System.Web.UI.LiteralControl @__ctrl;
     @__ctrl = new System.Web.UI.LiteralControl(@"
    ");
     @__ctrl.TemplateControl = this;
     this.__PageInspector_SetTraceData(new object[] {@__ctrl, null, 310, 6, true});
     return @__ctrl;
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
     System.Web.UI.LiteralControl @__ctrl2;
     global::System.Web.UI.IParserAccessor @__parser;
     @__ctrl2 = this.@__BuildControl__control3();
     @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
     @__parser.AddParsedSubObject(@__ctrl2);
     global::System.Web.UI.WebControls.PlaceHolder @__ctrl3;
     @__ctrl3 = this.@__BuildControlPlaceHolder1();
     @__parser.AddParsedSubObject(@__ctrl3);
     global::System.Web.UI.LiteralControl @__ctrl4;
     @__ctrl4 = this.@__BuildControl__control4();
     @__parser.AddParsedSubObject(@__ctrl4);
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Reliability", "CA2000:Dispose objects before losing scope", Justification="It gets disposed in the control\'s Dispose method")]
    private global::System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
     global::System.Web.UI.UpdatePanel @__ctrl;
     @__ctrl = new global::System.Web.UI.UpdatePanel();
     this.UpdatePanel1 = @__ctrl;
     @__ctrl.ContentTemplate = new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
     @__ctrl.ID = "UpdatePanel1";
     @__ctrl.UpdateMode = global::System.Web.UI.UpdatePanelUpdateMode.Conditional;
     this.__PageInspector_SetTraceData(new object[] {@__ctrl, null, 134, 220, false});
     return @__ctrl;
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Reliability", "CA2000:Dispose objects before losing scope", Justification="It gets disposed in the control\'s Dispose method")]
    private System.Web.UI.LiteralControl @__BuildControl__control5() {
     // Literal placed after the panel as a direct child of this control.
     System.Web.UI.LiteralControl @__ctrl;
     @__ctrl = new System.Web.UI.LiteralControl(@"
");
     this.__PageInspector_SetTraceData(new object[] {@__ctrl, null, 354, 2, true});
     return @__ctrl;
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(extensionscontrol_treeaccordion_ascx @__ctrl) {
     global::System.Web.UI.UpdatePanel @__ctrl2;
     @__ctrl2 = this.@__BuildControlUpdatePanel1();
     global::System.Web.UI.IParserAccessor @__parser;
     @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
     @__parser.AddParsedSubObject(@__ctrl2);
     global::System.Web.UI.LiteralControl @__ctrl3;
     @__ctrl3 = this.@__BuildControl__control5();
     @__parser.AddParsedSubObject(@__ctrl3);
    }
     [System.Diagnostics.DebuggerNonUserCodeAttribute()]
     protected override void FrameworkInitialize() {
     base.FrameworkInitialize();
      this.@__BuildControlTree(this);
     }
     /// <summary>
     /// Resolved once per class by a static initializer; null when the tracing helper is missing.
     /// </summary>
     private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = extensionscontrol_treeaccordion_ascx.__PageInspector_LoadHelper("SetTraceData");
    }
}
