using System.Text;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>Sets the program and arguments that install an executable update silently.</summary>
    internal static class CommandLineProcesser
    {
        public static void Process(ExecutableUpdate update)
        {
            Process(update, null);
        }

        /// <summary>
        /// An MSI runs as msiexec /i "file.msi" /qn with the per-machine or per-user property; an
        /// InstallShield setup runs itself with /s, the language (/L1033) and its log (/f2"..").
        /// Arguments the update already has are kept at the end.
        /// </summary>
        public static void Process(ExecutableUpdate update, string language)
        {
            string primaryFile = update.PrimaryFile == null ? string.Empty : update.PrimaryFile.FileName;
            StringBuilder arguments = new StringBuilder();
            if (update is MsiUpdate)
            {
                // The package is named relative to the local directory, which the installer runs in.
                update.CommandLine = "msiexec";
                arguments.Append("/i \"").Append(primaryFile).Append("\" /qn /norestart ");
                arguments.Append(update.IsInstallForAllUsers ? "ALLUSERS=1" : "ALLUSERS=\"\"");
            }
            else
            {
                // An empty command line runs the primary file itself.
                update.CommandLine = string.Empty;
                arguments.Append("/s");
                if (!string.IsNullOrEmpty(language))
                {
                    arguments.Append(" /L").Append(language);
                }
                InstallScriptUpdate setup = update as InstallScriptUpdate;
                if (setup != null && !string.IsNullOrEmpty(setup.SetupLogFilename))
                {
                    arguments.Append(" /f2\"").Append(setup.SetupLogFilename).Append('"');
                }
            }
            if (!string.IsNullOrEmpty(update.InstallArguments))
            {
                arguments.Append(' ').Append(update.InstallArguments.Trim());
            }
            update.InstallArguments = arguments.ToString();
        }
    }
}
