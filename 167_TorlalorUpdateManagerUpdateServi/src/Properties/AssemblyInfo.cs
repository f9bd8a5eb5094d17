using System.Runtime.CompilerServices;

// The tests reach the service's internal classes (UpdateScheduler, PushScheduler, settings).
[assembly: InternalsVisibleTo("Tests")]
