using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("9.1.0.74")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyCopyright("Copyright © 2025")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyTitle("")]
[assembly: Guid("7BC0FE7F-1ADD-45E1-8C54-A74FC1ACF858")]
[assembly: ComVisible(false)]
[assembly: AssemblyFileVersion("9.1.0.74")]
