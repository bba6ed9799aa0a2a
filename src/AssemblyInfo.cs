#pragma warning disable CS1591
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyProduct("welreTix")]
[assembly: AssemblyCompany("ZenviNia Pty Ltd")]
[assembly: AssemblyCopyright("Copyright © ZenviNia Pty Ltd 2012-2024")]
[assembly: AssemblyTrademark("")]
[assembly: ComVisible(false)]

[assembly: AssemblyTitle("welreTix")]
[assembly: AssemblyDescription("Structural analysis package")]

[assembly: Guid("fcbf93e9-6955-4d2e-999c-334fc5793638")]

[assembly: AssemblyVersion("25.2.7.7")]
[assembly: AssemblyFileVersion("25.2.7.7")]
