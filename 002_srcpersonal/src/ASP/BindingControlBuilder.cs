/*
 * Generated page classes call these helpers to add controls bound to a view model and to emit the
 * rows of a form table. Property and Event first set up the control against its view. They then
 * ask ViewModel.PropertyBinding or EventBinding for a value and write that value onto the control
 * as a string attribute. Row and Buttons add literal markup around controls in parse order, so the
 * tags balance only when callers add the pieces in sequence.
 */
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP {

    /// <summary>
    /// 產生的類別共用：建立繫結到 ViewModel 的控制項 (PropertyBinding / EventBinding) 與表單的列。
    /// </summary>
    internal static class BindingControlBuilder {

        /// <summary>
        /// 將控制項的屬性繫結到 ViewModel 的屬性。
        /// </summary>
        internal static T Property<T>(T control, TemplateControl view, string id, string propertyName, string propertyExpression) where T : WebControl {
            // Initialize runs first so the control has its view, skin and ID before the binding
            // call receives it.
            Initialize(control, view, id);
            ((IAttributeAccessor)(control)).SetAttribute(propertyName, System.Convert.ToString(global::System.Web.UI.ViewModel.PropertyBinding(((IDataBindingsAccessor)(view)), control, typeof(T), propertyName, propertyExpression), CultureInfo.CurrentCulture));
            return control;
        }

        /// <summary>
        /// 將控制項的事件繫結到 ViewModel 的方法。
        /// </summary>
        internal static T Event<T>(T control, TemplateControl view, string id, string eventName, string eventExpression) where T : WebControl {
            Initialize(control, view, id);
            ((IAttributeAccessor)(control)).SetAttribute("On" + eventName, System.Convert.ToString(global::System.Web.UI.ViewModel.EventBinding(((IDataBindingsAccessor)(view)), control, typeof(T), eventName, eventExpression), CultureInfo.CurrentCulture));
            return control;
        }

        /// <summary>
        /// 網站類型 (HTML "0" / ASP.NET "1")，繫結到 ViewModel 的 WebType。
        /// </summary>
        internal static RadioButtonList WebTypeList(TemplateControl view) {
            RadioButtonList list = new RadioButtonList { RepeatDirection = RepeatDirection.Horizontal, RepeatLayout = RepeatLayout.Flow };
            list.Items.Add(new ListItem("HTML", "0"));
            list.Items.Add(new ListItem("ASP.NET", "1"));
            // Binding SelectedValue to WebType means the view model's value selects "0" for HTML
            // or "1" for ASP.NET.
            return Property(list, view, "RadioButtonList1", "SelectedValue", "WebType");
        }

        /// <summary>
        /// 表單的一列：標籤與控制項。
        /// </summary>
        internal static void Row(IParserAccessor parser, string label, params Control[] controls) {
            // Each row opens a tr with a label cell, and the controls go into the second cell in
            // the order given.
            parser.AddParsedSubObject(new LiteralControl("\r\n            <tr>\r\n                <td>" + label + ":</td>\r\n                <td>"));
            foreach (Control control in controls) {
                parser.AddParsedSubObject(control);
            }
            parser.AddParsedSubObject(new LiteralControl("</td>\r\n            </tr>"));
        }

        /// <summary>
        /// 表單的按鈕列 (儲存、取消) 與警告。
        /// </summary>
        internal static void Buttons(IParserAccessor parser, Button save, Button cancel, Control warningSummary) {
            parser.AddParsedSubObject(new LiteralControl("\r\n            <tr>\r\n                <td colspan=\"2\" style=\"text-align: right;\">\r\n                    <div class=\"pretty primary btn\">"));
            parser.AddParsedSubObject(save);
            parser.AddParsedSubObject(new LiteralControl("</div>\r\n                    <div class=\"pretty default btn\">"));
            parser.AddParsedSubObject(cancel);
            // This literal ends the table, so Buttons must come after every Row call.
            parser.AddParsedSubObject(new LiteralControl("</div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        "));
            parser.AddParsedSubObject(warningSummary);
        }

        private static void Initialize(WebControl control, TemplateControl view, string id) {
            control.TemplateControl = view;
            // ApplyStyleSheetSkin applies the page's style sheet theme skin for this control type.
            control.ApplyStyleSheetSkin(view.Page);
            control.ID = id;
        }
    }
}
