using System.Runtime.CompilerServices;

// The PushApp exe (build/PushApp) compiles Program.cs, which starts the internal PushAppController.
[assembly: InternalsVisibleTo("PushApp")]
