using System;
using Microsoft.Win32;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.JALNOTEC.FuelSystemPerformanceMonitor
{
    /// <summary>
    /// The page's log as it calls it: its messages go to the suite's log file.
    /// </summary>
    internal static class log
    {
        public static void LogVerbose(string message)
        {
            Logger.LogMessage(message, MessageType.Debug);
        }

        public static void LogDebug(string message)
        {
            Logger.LogMessage(message, MessageType.Debug);
        }

        public static void LogInformation(string message)
        {
            Logger.LogMessage(message, MessageType.Information);
        }
    }

    /// <summary>
    /// Keeps the page's state in the user's registry: the settings key it was opened on.
    /// </summary>
    internal static class save_registry
    {
        public static void UpdateState(RegistryKey userData, string regKeyPath)
        {
            if (userData != null)
            {
                userData.SetValue("FSPMRegistryKeyPath", regKeyPath ?? string.Empty);
                userData.Flush();
            }
        }
    }

    /// <summary>
    /// The page's help as it calls it: ProvideHelp names the page whose help topic ShowHelp shows.
    /// </summary>
    public interface IContextSensitiveHelpProvider
    {
        void ProvideHelp(IHelpInformation helpInformation);

        void ShowHelp();
    }

    /// <summary>
    /// Shows the help topic of the page it was given.
    /// </summary>
    internal sealed class PageHelpProvider : IContextSensitiveHelpProvider
    {
        private IHelpInformation page;

        public void ProvideHelp(IHelpInformation helpInformation)
        {
            page = helpInformation;
        }

        public void ShowHelp()
        {
            if (page != null)
            {
                page.ShowHelp();
            }
        }
    }

    internal static class HelpInformationExtensions
    {
        /// <summary>
        /// Shows the page's help topic (the one the page named with SetHelpContextID).
        /// </summary>
        public static void ShowHelp(this IHelpInformation page)
        {
            ((IECMPropertyPage)page).DisplayHelp();
        }
    }
}
