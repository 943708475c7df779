// Stand-in for FluorineFx (the Flash remoting / AMF library, not served by NuGet).
// Flash.Web.UI.UserControl (001_ExtensionsWeb) imports the FluorineFx and FluorineFx.AMF3
// namespaces but calls none of their members, so the stand-in only declares them.
namespace FluorineFx
{
}

namespace FluorineFx.AMF3
{
}
