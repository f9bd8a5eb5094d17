using System;
using System.Globalization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// The members the model calls that no part holds: the factory it creates the ECM services
    /// with, its error reports and the end of the refresh.
    /// </summary>
    public partial class FeatureModel
    {
        /// <summary>
        /// The recent DPF absence events the ECM keeps: slots of two parameters each, the engine
        /// hours at the event and its duration (s), from the first slot's engine hours on. The
        /// part names no ids: they take the part's range (0x0045nnnn).
        /// </summary>
        private const int RecentEventFirstParameterId = 0x00450001;

        private const int RecentEventCount = 5;

        /// <summary>
        /// Creates the ECM services over the kernel the host gave the helper.
        /// </summary>
        private ECMServicesFactory ECMFactory
        {
            get { return new ECMServicesFactory(this); }
        }

        /// <summary>
        /// An error of the feature: its category, code, text and where it came are logged; it is
        /// reported as the parameters not being read.
        /// </summary>
        private FeatureError CreateError(string category, int code, string text, string fileName, string methodName)
        {
            Logger.Log(MessageType.Error, string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2} ({3}, {4})", category, code, text, fileName, methodName));
            return FeatureError.FailedToReadParameterData;
        }

        /// <summary>
        /// Reports an error: the log entry that was being filled is dropped and, when raise is set,
        /// ErrorOccurred is raised.
        /// </summary>
        private void GenerateError(bool raise, FeatureError error, ref FeatureLogParameters logParameters)
        {
            logParameters = null;
            if (raise)
            {
                RaiseErrorOccurred(error);
            }
        }

        /// <summary>
        /// Ends the once-a-second read of the monitored parameters.
        /// </summary>
        private void StopMonitorRefresh()
        {
            if (ecuDataService != null)
            {
                ecuDataService.StopRefresh();
            }
        }

        /// <summary>
        /// An ECM run time in seconds as hours (however many), minutes and seconds.
        /// </summary>
        private static string FormatDuration(double seconds)
        {
            TimeSpan duration = TimeSpan.FromSeconds(seconds);
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(duration.TotalHours), duration.Minutes, duration.Seconds);
        }
    }

    /// <summary>
    /// The text of a feature error, which the model copies into its message when it reports it.
    /// </summary>
    internal static class FeatureErrorExtensions
    {
        extension(FeatureError error)
        {
            public string Text => string.Format(CultureInfo.InvariantCulture, "{0} ({1})", error, (int)error);

            /// <summary>
            /// An enumeration keeps no message of its own: it is always the error's text.
            /// </summary>
            public string Message
            {
                get { return error.Text; }
                set { }
            }
        }
    }
}
