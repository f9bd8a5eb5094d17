using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An update installed by running its InstallShield setup program silently.</summary>
    [Serializable]
    public class InstallScriptUpdate : ExecutableUpdate
    {
        public InstallScriptUpdate()
        {
            SetupLogFilename = string.Empty;
        }

        public InstallScriptUpdate(ExecutableUpdate template)
            : base(template)
        {
            InstallScriptUpdate setup = template as InstallScriptUpdate;
            SetupLogFilename = setup == null ? string.Empty : setup.SetupLogFilename;
        }

        /// <summary>The file the setup program writes its result to.</summary>
        public string SetupLogFilename { get; set; }
    }
}
