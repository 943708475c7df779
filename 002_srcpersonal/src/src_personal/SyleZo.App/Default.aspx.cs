using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SyleZo.Information;
using SyleZo.App.Business;
using SyleZo.Service.Client.SyleZoServiceReference;
using Excalibur.Web;
using System.Xml.XPath;
using System.Xml.Serialization;
using SyleZo.Service.Client;

namespace SyleZo.App
{
    public partial class Default : SyleZoPage
    {
    }
}
