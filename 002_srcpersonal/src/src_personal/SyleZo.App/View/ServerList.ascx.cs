using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SyleZo.Information;
using System.ServiceModel;
using Excalibur.Web;
using SyleZo.App.Business;

namespace SyleZo.App.View
{
    public partial class ServerList : SyleZoControl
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
