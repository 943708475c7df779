/*
 * Code-behind for a DialogBoxControl-based control that keeps an IDialogBox field and does nothing
 * on page load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;

namespace SyleZo.App.ExtensionsControl
{
    public partial class DialogForm : DialogBoxControl
    {
        private IDialogBox m_Box;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
