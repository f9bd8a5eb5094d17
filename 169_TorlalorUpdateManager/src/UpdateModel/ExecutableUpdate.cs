using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An update that is installed by running its primary file.</summary>
    [Serializable]
    public class ExecutableUpdate : Update
    {
        public ExecutableUpdate()
        {
        }

        public ExecutableUpdate(Update template)
            : base(template)
        {
            ExecutableUpdate executable = template as ExecutableUpdate;
            if (executable != null)
            {
                ReturnCode = executable.ReturnCode;
            }
        }

        /// <summary>The exit code the installer returned.</summary>
        public int ReturnCode { get; set; }
    }
}
