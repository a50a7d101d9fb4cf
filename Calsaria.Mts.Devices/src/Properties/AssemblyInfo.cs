using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Calsaria.Mts.Devices")]
[assembly: AssemblyDescription("Measurement devices, device manager, device monitor and reversal measurement")]
[assembly: AssemblyCompany("Calsaria")]
[assembly: AssemblyProduct("Calsaria.Mts.Devices")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.
[assembly: ComVisible(false)]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
