using System;
using System.Diagnostics;
using System.IO;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>An update that is installed by running a program: its primary file, or the command line set for it.</summary>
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
                CommandLine = executable.CommandLine;
                InstallArguments = executable.InstallArguments;
            }
        }

        /// <summary>The exit code the installer returned.</summary>
        public int ReturnCode { get; set; }

        /// <summary>The program to run; empty to run the primary file itself.</summary>
        public string CommandLine { get; set; }

        /// <summary>The arguments the program is run with.</summary>
        public string InstallArguments { get; set; }

        /// <summary>Runs the program in the update's local directory and waits for it to exit.</summary>
        public override UpdateResult Install(out int returnCode)
        {
            string program = string.IsNullOrEmpty(CommandLine) ? Path.Combine(LocalDirectory, PrimaryFile.FileName) : CommandLine;
            ProcessStartInfo startInfo = new ProcessStartInfo(program, InstallArguments ?? string.Empty)
            {
                UseShellExecute = false,
                WorkingDirectory = LocalDirectory
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                returnCode = process.ExitCode;
            }
            ReturnCode = returnCode;
            if (returnCode == 0)
            {
                return UpdateResult.Success;
            }
            return returnCode == (int)UpdateResult.RebootRequested ? UpdateResult.RebootRequested : (UpdateResult)returnCode;
        }
    }
}
