using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("ThinServer")]
[assembly: AssemblyDescription("Embedded web server of SyleZo")]
[assembly: AssemblyProduct("SyleZo")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("SyleZo.RelayServer")]
