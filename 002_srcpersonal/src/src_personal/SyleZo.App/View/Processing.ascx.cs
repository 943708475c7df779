using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SyleZo.App.View
{
    public partial class Processing : System.Web.UI.UserControl
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
