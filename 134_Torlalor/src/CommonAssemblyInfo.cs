[assembly: System.Reflection.AssemblyCulture("")]
[assembly: System.Reflection.AssemblyTrademark("")]
