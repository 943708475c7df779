using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SyleZo.App.ExtensionsControl
{
    public partial class PluralHolder : System.Web.UI.UserControl
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Object of String, Int, Double, Bool and Array
        /// </summary>
        public object Value
        {
            // The result's shape depends on the count: no items gives an empty object[], one item
            // gives that value unwrapped, and two or more give an object[].
            get
            {
                // Get Data Items
                ArrayList list = new ArrayList(this.Controls.Count);

                // Only direct children implementing IPlural count, in their Controls order. Nested
                // controls are not searched.
                foreach (Control value in this.Controls) if (value is IPlural) list.Add(((IPlural)value).Value);

                // Is an Empty Array or an Array with One Item
                return list.Count == 0 ? (object)new Object[] { } : list.Count == 1 ? list[0] : list.ToArray();
            }
        }
    }
}
