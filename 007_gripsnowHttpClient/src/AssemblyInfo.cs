using System.Reflection;
using System.Runtime.CompilerServices;

// more assemblyinfo.cs attribute topics:
// http://msdn.microsoft.com/en-us/library/81kczkf4(v=VS.80).aspx
// http://msdn.microsoft.com/en-us/library/n65kawd0(v=vs.80).aspx

[assembly: AssemblyTitle("gripsnow_HttpClient")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Company")]
[assembly: AssemblyProduct("gripsnow_HttpClient")]
[assembly: AssemblyCopyright("Copyright ©  2012")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: System.Runtime.InteropServices.Guid("82d11e0c-b84c-4614-bafb-d2bdf65f08a0")]
