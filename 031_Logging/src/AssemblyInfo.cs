using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("Torlalor.INSITE.CNL.GraphicalMonitoring")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: CLSCompliant(true)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("9.1.0.74")]
[assembly: AssemblyFileVersion("9.1.0.74")]
