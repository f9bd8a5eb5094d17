using System;
using Torlalor.Insite.AddIns.J1939DatalinkMessages;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.Common
{
    /// <summary>
    /// How the add-in runs in the process: as an add-in task (the default) or as a communication
    /// module of the shell (ACM/CMM), and whether that module is initialized.
    /// </summary>
    public sealed class ModuleHandling
    {
        public static readonly ModuleHandling Instance = new ModuleHandling();

        public bool isCommModule;

        public bool initializedModule;

        public bool isCommunicationModule;

        private ModuleHandling()
        {
        }

        /// <summary>
        /// A communication module's own serial datalink to the module: the shell's module
        /// communication is not in the code, so none is opened here.
        /// </summary>
        public void InitializeModuleCommunications(J1939DLMAddin addin)
        {
            throw new NotSupportedException("A communication module's serial datalink is not served here; the add-in runs as a task.");
        }
    }
}
