namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// How the communication server is reached.
    /// </summary>
    internal enum CommType
    {
        /// <summary>The server runs in this process; requests are processed on a worker thread.</summary>
        Local,

        /// <summary>A hosted M3 server; requests must be processed on the calling thread.</summary>
        HostedM3
    }

    /// <summary>
    /// The communication layer's settings for this process: the user's preferences and the state
    /// of the debug tool.
    /// </summary>
    internal sealed class InstanceContext
    {
        private static readonly InstanceContext _Instance = new InstanceContext();

        private readonly UserPreferences _UserPreferences = new UserPreferences();
        private readonly DebugToolManager _DebugToolManager = new DebugToolManager();

        private InstanceContext()
        {
        }

        public static InstanceContext Instance
        {
            get { return _Instance; }
        }

        public UserPreferences UserPreferences
        {
            get { return _UserPreferences; }
        }

        public DebugToolManager DebugToolManager
        {
            get { return _DebugToolManager; }
        }
    }

    internal sealed class UserPreferences
    {
        public UserPreferences()
        {
            CommunicationType = CommType.Local;
            ReadAfterWriteAttempts = 3;
        }

        public CommType CommunicationType { get; set; }

        /// <summary>
        /// When set, an array element written is read back and compared, up to
        /// ReadAfterWriteAttempts tries.
        /// </summary>
        public bool EnableReadAfterWrite { get; set; }

        public int ReadAfterWriteAttempts { get; set; }
    }

    internal sealed class DebugToolManager
    {
        /// <summary>
        /// True while a debugging break holds the processing of requests.
        /// </summary>
        public bool IsBreakInEffect { get; set; }
    }
}
