using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Setup.Net.Cnwwapi")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("SELNEVEL INC.")]
[assembly: AssemblyProduct("Setup.Net.Cnwwapi")]
[assembly: AssemblyCopyright("Copyright SELNEVEL INC. 2012")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]

[assembly: AssemblyVersion("4.0.10.3")]
#pragma warning disable 618
[assembly: AssemblyFileVersion("4.1.6.2")]
#pragma warning restore 618
