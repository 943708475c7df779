/*
 * Builds the control tree for the user control at ~/View/Module/Setup.ascx on top of
 * View_Module_Setup. FrameworkInitialize calls __BuildControlTree, which adds UpdatePanel1 and a
 * trailing line break. The panel's content template runs __BuildControl__control2, which places
 * literal HTML fragments around these controls: a language drop-down fed by FreeDataSource1, two
 * check boxes, three text boxes, Save and Cancel buttons and a warning summary. Each named control
 * is stored in a same-named field that is not declared in this class. Values and events are wired
 * through ViewModel bindings that are given member names as strings. Every builder that returns a
 * control also hands it to an optional tracing hook, which does nothing when the helper cannot be
 * loaded.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// view_module_setup_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class view_module_setup_ascx : global::View_Module_Setup {
        
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain. The
        /// constructor sets it to true on the first construction, and nothing here reads it or
        /// resets it afterwards.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Every new instance records the app-relative path of the markup file it represents. The
        /// one-time check on the static flag runs on every construction, but only the first one
        /// changes anything.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public view_module_setup_ascx() {
            // Initialize the root view file info
            this.AppRelativeVirtualPath = @"~/View/Module/Setup.ascx";
            // Initialize global state information
            if ((global::ASP.view_module_setup_ascx.__initialized == false)) {
                // Mark as initialized
                global::ASP.view_module_setup_ascx.__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control3() {
            global::System.Web.UI.LiteralControl __ctrl;
            // This is the whitespace between the panel's opening and the ViewModel control. It is
            // kept as a literal so the rendered spacing matches the markup.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n        ");
            // Setting TemplateControl makes this user control the owning template of the literal,
            // rather than leaving that to be looked up through the parent chain.
            __ctrl.TemplateControl = this;
            // The array is passed to the tracing hook exactly as written, with the control as its
            // first element. When the hook could not be loaded, the call has no effect.
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 294, 10, true});
            return __ctrl;
        }
        
        // Helper to load runtime instrumentation services
        // Avoid directly referencing the TraceHelpers type to prevent tight coupling with the tools
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // With throwOnError set to false, Type.GetType returns null instead of throwing when
            // the assembly-qualified name cannot be resolved. With ignoreCase set to false, the
            // name must match exactly. If the tooling assembly is missing, the result is simply a
            // null return.
            global::System.Type type = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=12.3.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((type != null)) {
                // GetMethod returns null when no public method has that name, so callers of this
                // helper must still check the result.
                return type.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Forwards the parameter array to the loaded helper by reflection, with a null target
        /// because the helper is called as a static method. When loading failed, the field is null
        /// and the call is skipped, so control building carries on without tracing.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if ((__PageInspector_SetTraceDataMethod != null)) {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.viewmodel_module_setup_ascx __BuildControlViewModel() {
            global::ASP.viewmodel_module_setup_ascx __ctrl;
            // The ViewModel is the first server control inside the panel, ahead of every control
            // whose bindings name its members.
            __ctrl = new global::ASP.viewmodel_module_setup_ascx();
            this.ViewModel = __ctrl;
            // InitializeAsUserControl, called against the hosting Page, gives this code-created
            // user control the initialization it would get if declared in markup. The user
            // controls here use this step in place of the TemplateControl and skin steps that the
            // built-in WebControls receive.
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "ViewModel";
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 304, 43, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control4() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Opens the centered table and its first numbered row. The bracketed [#Setup1] and
            // [#Setup2] tokens are written verbatim as part of the literal text. The fragment ends
            // inside an open table cell, which the next server controls fill.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n        <table class=\"gumbytable\" style=\"margin: 0px auto;\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>1.</td>\r\n                    <td>[#Setup1]\r\n                        <table>\r\n                            <tr>\r\n                                <td>[#Setup2]:</td>\r\n                                <td>\r\n                                    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 347, 369, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.extensionscontrol_freedatasource_ascx __BuildControlFreeDataSource1() {
            global::ASP.extensionscontrol_freedatasource_ascx __ctrl;
            // This is a second user control, set up the same way as ViewModel: it is stored in its
            // field, initialized against the Page, then given its ID.
            __ctrl = new global::ASP.extensionscontrol_freedatasource_ascx();
            this.FreeDataSource1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            // This ID is the one DropDownList1 refers to through DataSourceID. After the ID is
            // set, the OnExecuteSelected value is built by EventBinding from the name
            // GetLanguageList. It is then converted to a string with the current culture and
            // stored as an attribute through IAttributeAccessor, rather than attached as a typed
            // handler.
            __ctrl.ID = "FreeDataSource1";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("OnExecuteSelected", System.Convert.ToString(global::System.Web.UI.ViewModel.EventBinding(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::ASP.extensionscontrol_freedatasource_ascx), "ExecuteSelected", "GetLanguageList"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 716, 109, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control5() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Indentation between the data source and the drop-down, kept as its own literal so
            // the two server controls stay separate children.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                                    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 825, 38, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.DropDownList __BuildControlDropDownList1() {
            global::System.Web.UI.WebControls.DropDownList __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.DropDownList1 = __ctrl;
            __ctrl.TemplateControl = this;
            // ApplyStyleSheetSkin runs before the properties below are assigned. Any value set
            // explicitly here therefore overrides the same value from the page's stylesheet-theme
            // skin.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "DropDownList1";
            // DataSourceID finds FreeDataSource1 by ID. This works because both controls are added
            // to the same panel template. Renaming either ID without the other breaks the lookup
            // when the list data-binds.
            __ctrl.DataSourceID = "FreeDataSource1";
            __ctrl.DataTextField = "CultureName";
            // Each item shows its CultureName and carries its Name as its value. The SelectedValue
            // attribute set next is built by PropertyBinding from the name Language. A
            // DropDownList throws when asked to select a value that matches none of its item
            // values.
            __ctrl.DataValueField = "Name";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("SelectedValue", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<string>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.DropDownList), "SelectedValue", "Language"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 863, 273, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control6() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes the cells, table and row opened in the first fragment, then opens row 2 and
            // its content cell, leaving that cell open for CheckBox1.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>2.</td>\r\n                    <td>\r\n                        ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 1136, 265, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlCheckBox1() {
            global::System.Web.UI.WebControls.CheckBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.CheckBox1 = __ctrl;
            __ctrl.TemplateControl = this;
            // Skin first, then ID and Text, so the explicit label text wins over any skin value.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "CheckBox1";
            // The label is the literal token [#Setup3]. The Checked attribute that follows is
            // built by PropertyBinding<bool> from the name ShowDirectoryPage, then stored as a
            // culture-formatted string.
            __ctrl.Text = "[#Setup3]";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Checked", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<bool>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.CheckBox), "Checked", "ShowDirectoryPage"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 1401, 107, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control7() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes row 2 and opens row 3, leaving its cell open for CheckBox2.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>3.</td>\r\n                    <td>\r\n                        ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 1508, 157, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlCheckBox2() {
            global::System.Web.UI.WebControls.CheckBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.CheckBox2 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "CheckBox2";
            // The label is the literal token [#Setup4]. The Checked attribute that follows is
            // built by a bool PropertyBinding from the name UseServer, following the same pattern
            // as CheckBox1.
            __ctrl.Text = "[#Setup4]";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Checked", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<bool>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.CheckBox), "Checked", "UseServer"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 1665, 99, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control8() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes row 3 and opens row 4 with a nested label table. The fragment ends inside the
            // value cell where TextBox1 goes.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>4.</td>\r\n                    <td>[#Setup5]\r\n                        <table>\r\n                            <tr>\r\n                                <td>[#Setup6]:</td>\r\n                                <td>\r\n                                    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 1764, 336, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlTextBox1() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBox1 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "TextBox1";
            // The Unit renders as a 300-pixel width. The Text attribute that follows is built by a
            // string PropertyBinding from the name ClientGUID.
            __ctrl.Width = new System.Web.UI.WebControls.Unit(300, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Text", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<string>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.TextBox), "Text", "ClientGUID"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 2100, 104, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control9() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes row 4's nested table and opens row 5, whose nested table holds two
            // label-value pairs: TextBox2 and then TextBox3.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>5.</td>\r\n                    <td>[#Setup7]\r\n                        <table>\r\n                            <tr>\r\n                                <td>[#Setup8]:</td>\r\n                                <td>\r\n                                    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 2204, 444, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlTextBox2() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBox2 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "TextBox2";
            // The width is 200 pixels. The Text attribute that follows is built from the name
            // ServerHostName.
            __ctrl.Width = new System.Web.UI.WebControls.Unit(200, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Text", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<string>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.TextBox), "Text", "ServerHostName"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 2648, 108, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control10() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Ends the first pair of row 5 and opens the second, labelled with the literal token
            // [#Setup9].
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>[#Setup9]:</td>\r\n                                <td>\r\n                                    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 2756, 237, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlTextBox3() {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.TextBox3 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "TextBox3";
            // The width is 80 pixels. The Text attribute that follows is built from the name
            // ServerPort and stays a string binding, like every other text box in this control.
            __ctrl.Width = new System.Web.UI.WebControls.Unit(80, global::System.Web.UI.WebControls.UnitType.Pixel);
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("Text", System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding<string>(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.TextBox), "Text", "ServerPort"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 2993, 103, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control11() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes row 5 and opens the final row. Its single right-aligned cell spans both
            // columns, and the fragment ends inside the first button's wrapper div.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\" style=\"text-align: right;\">\r\n                        <div class=\"pretty primary btn\">\r\n                            ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3096, 333, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlButton2() {
            global::System.Web.UI.WebControls.Button __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Button();
            this.Button2 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "Button2";
            // The Click attribute that follows is built by EventBinding from the name Save.
            // Button3 uses the name Cancel. Both buttons sit inside the panel, so under
            // Conditional mode, with ChildrenAsTriggers left at its default, their postbacks count
            // as triggers for refreshing this panel.
            __ctrl.Text = "[#Setup10]";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("OnClick", System.Convert.ToString(global::System.Web.UI.ViewModel.EventBinding(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.Button), "Click", "Save"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3429, 92, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control12() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes the first button's div and opens a second div with a different class for
            // Button3.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                        </div>\r\n                        <div class=\"pretty default btn\">\r\n                            ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3521, 120, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlButton3() {
            global::System.Web.UI.WebControls.Button __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Button();
            this.Button3 = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "Button3";
            // The label is the literal token [#Setup11]. The Click attribute that follows is built
            // from the name Cancel.
            __ctrl.Text = "[#Setup11]";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("OnClick", System.Convert.ToString(global::System.Web.UI.ViewModel.EventBinding(((global::System.Web.UI.IDataBindingsAccessor)(this)), ((global::System.Web.UI.Control)(__ctrl)), typeof(global::System.Web.UI.WebControls.Button), "Click", "Cancel"), global::System.Globalization.CultureInfo.CurrentCulture));
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3641, 94, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control13() {
            global::System.Web.UI.LiteralControl __ctrl;
            // Closes the second button's div and every element still open: the cell, the row, the
            // tbody and the outer table.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3735, 132, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.extensionscontrol_warningsummary_ascx __BuildControlWarningSummary1() {
            global::ASP.extensionscontrol_warningsummary_ascx __ctrl;
            __ctrl = new global::ASP.extensionscontrol_warningsummary_ascx();
            this.WarningSummary1 = __ctrl;
            // The warning summary is initialized like the other user controls. It gets a
            // PaddingLeft of 20 as a plain number, and an explicit Unit of 32 pixels for Height.
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "WarningSummary1";
            __ctrl.PaddingLeft = 20;
            __ctrl.Height = new System.Web.UI.WebControls.Unit(32, global::System.Web.UI.WebControls.UnitType.Pixel);
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3867, 88, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control14() {
            global::System.Web.UI.LiteralControl __ctrl;
            // This is the last child in the panel template. It restores the indentation before the
            // panel's closing tag.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n    ");
            __ctrl.TemplateControl = this;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3955, 6, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control2(global::System.Web.UI.Control __ctrl) {
            // AddParsedSubObject is the channel through which a control accepts its parsed
            // children. Each literal or control is appended to the container in call order. The
            // literal fragments open and close tags around the server controls, so inserting or
            // reordering a call yields mismatched table markup.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.__BuildControl__control3());
            __parser.AddParsedSubObject(this.__BuildControlViewModel());
            __parser.AddParsedSubObject(this.__BuildControl__control4());
            __parser.AddParsedSubObject(this.__BuildControlFreeDataSource1());
            __parser.AddParsedSubObject(this.__BuildControl__control5());
            __parser.AddParsedSubObject(this.__BuildControlDropDownList1());
            __parser.AddParsedSubObject(this.__BuildControl__control6());
            __parser.AddParsedSubObject(this.__BuildControlCheckBox1());
            __parser.AddParsedSubObject(this.__BuildControl__control7());
            __parser.AddParsedSubObject(this.__BuildControlCheckBox2());
            __parser.AddParsedSubObject(this.__BuildControl__control8());
            __parser.AddParsedSubObject(this.__BuildControlTextBox1());
            __parser.AddParsedSubObject(this.__BuildControl__control9());
            __parser.AddParsedSubObject(this.__BuildControlTextBox2());
            __parser.AddParsedSubObject(this.__BuildControl__control10());
            __parser.AddParsedSubObject(this.__BuildControlTextBox3());
            __parser.AddParsedSubObject(this.__BuildControl__control11());
            __parser.AddParsedSubObject(this.__BuildControlButton2());
            __parser.AddParsedSubObject(this.__BuildControl__control12());
            __parser.AddParsedSubObject(this.__BuildControlButton3());
            __parser.AddParsedSubObject(this.__BuildControl__control13());
            __parser.AddParsedSubObject(this.__BuildControlWarningSummary1());
            __parser.AddParsedSubObject(this.__BuildControl__control14());
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.UpdatePanel __BuildControlUpdatePanel1() {
            global::System.Web.UI.UpdatePanel __ctrl;
            __ctrl = new global::System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = __ctrl;
            // Only the template delegate is stored here. None of the panel's child controls exist
            // until the panel instantiates ContentTemplate.
            __ctrl.ContentTemplate = new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control2));
            __ctrl.ID = "UpdatePanel1";
            // With Conditional mode, the panel's content is re-rendered on an asynchronous
            // postback only when a trigger for this panel fires or its Update method is called.
            __ctrl.UpdateMode = global::System.Web.UI.UpdatePanelUpdateMode.Conditional;
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 196, 3803, false});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control15() {
            global::System.Web.UI.LiteralControl __ctrl;
            // A trailing line break after the panel. Unlike the other literals, it is not given a
            // TemplateControl.
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n");
            this.__PageInspector_SetTraceData(new object[] {__ctrl, null, 3999, 2, true});
            return __ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(view_module_setup_ascx __ctrl) {
            // Adds exactly two top-level children to this control, in order: the panel, whose
            // contents arrive later through its template, and the trailing line-break literal.
            global::System.Web.UI.UpdatePanel __ctrl1;
            __ctrl1 = this.__BuildControlUpdatePanel1();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control15();
            __parser.AddParsedSubObject(__ctrl2);
        }
        
        /// <summary>
        /// Builds the hierarchy of child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first; then the tree is built. UpdatePanel1 is assigned
            // during this call, but the fields of the controls inside the panel are assigned only
            // when the panel instantiates its template.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Resolved once per application domain by a static field initializer. It stays null when
        /// the tooling type or its public SetTraceData method cannot be found, which makes every
        /// trace call a no-op.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    }
}

#pragma warning restore 1591
