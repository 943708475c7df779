/*
 * Code-behind for a DialogBoxControl-based control with an IDialogBox field and an empty Page_Load
 * handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SyleZo.App.ExtensionsControl
{
    public partial class FreeDataSource : DialogBoxControl
    {
        private IDialogBox m_Box;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
