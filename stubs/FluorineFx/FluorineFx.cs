// Stand-in for FluorineFx (the Flash remoting / AMF library, not served by NuGet).
// Flash.Web.UI.UserControl (001_ExtensionsWeb) imports the FluorineFx and FluorineFx.AMF3
// namespaces but calls none of their members; Flash.Web.UI.FlashService is marked [RemotingService].
namespace FluorineFx
{
	/// <summary>Marks a class as a service the remoting gateway calls.</summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class RemotingServiceAttribute : System.Attribute
	{
	}
}

namespace FluorineFx.AMF3
{
}
