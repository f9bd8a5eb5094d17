using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An update installed by Windows Installer (msiexec) from its .msi primary file.</summary>
    [Serializable]
    public class MsiUpdate : ExecutableUpdate
    {
        public MsiUpdate()
        {
        }

        public MsiUpdate(ExecutableUpdate template)
            : base(template)
        {
        }
    }
}
