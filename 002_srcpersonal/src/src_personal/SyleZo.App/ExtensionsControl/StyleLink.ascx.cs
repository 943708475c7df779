/*
 * Passes the Src property straight through to the Value of the control's src member on every read
 * and write, with no checks.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SyleZo.App.ExtensionsControl
{
    public partial class StyleLink : UserControl
    {
         /// <summary>
        /// Href
        /// </summary>
        public string Src
        {
            get { return this.src.Value; }
            set { this.src.Value = value; }
        }
    }
}
