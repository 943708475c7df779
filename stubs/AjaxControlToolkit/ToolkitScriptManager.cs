// Stand-in for AjaxControlToolkit.ToolkitScriptManager (AjaxControlToolkit is not served by NuGet):
// the page's ScriptManager; the toolkit's script combining is not needed by the stand-in extenders.
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// ScriptManager of the toolkit.
    /// </summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
