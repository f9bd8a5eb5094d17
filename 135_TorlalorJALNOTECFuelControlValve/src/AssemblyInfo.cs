using System.Reflection;


[assembly: AssemblyVersion("9.1.0.74")]
