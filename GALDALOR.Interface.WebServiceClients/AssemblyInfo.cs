using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using GALDALOR.Interface;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated.
[assembly: AssemblyTitle("GALDALOR.Interface.WebServicesClients")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("GALDALOR Interface")]
[assembly: AssemblyCompany("Example Industries")]
[assembly: AssemblyCopyright("Copyright © Example Industries 2011-14")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Assembly versions
[assembly: AssemblyVersion(AssemblyConstants.ValrerenClientAssemblyVersion)]
[assembly: AssemblyFileVersion(AssemblyConstants.ValrerenClientAssemblyFileVersion)]
[assembly: AssemblyInformationalVersionAttribute(AssemblyConstants.ValrerenClientAssemblyInformationalVersion)]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("7b03f550-712b-4304-8cf8-8c135dc98e93")]
