using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

[assembly: AssemblyTrademark("")]

[assembly: AssemblyVersion("9.1.0.74")]

[assembly: AssemblyTitle("Torlalor.JALNOTEC.PrelubeControl")]

[assembly: AssemblyDescription("Dloading Servicetool ")]

#if DEBUG
[assembly: AssemblyConfiguration("Debug")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif

[assembly: AssemblyCompany("Torlalor Inc.")]

[assembly: AssemblyProduct("JALNOTEC™ Service Tool Software Release 9.1")]

[assembly: AssemblyCopyright("(C) 1997-2020 Torlalor Inc. All rights reserved.")]

[assembly: AssemblyCulture("")]

[assembly: NeutralResourcesLanguage("en-US")]
