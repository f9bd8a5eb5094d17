using System;
using System.Globalization;
using System.IO;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>The logger's log elements and how they are written.</summary>
    internal partial class Logger
    {
        /// <summary>A logged value of the parameter: its text and source address when it is a value object.</summary>
        private IParameterValueLog CreateParameterValueLogElement(int parameterId, IParameter parameter, object value, DateTime timestamp, int connectionId)
        {
            IParameterValue parameterValue = value as IParameterValue;
            return parameterValue != null
                ? new ParameterValueLog(parameterId, timestamp, parameterValue.SourceAddress, parameterValue.Value)
                : new ParameterValueLog(parameterId, timestamp, 0, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>Appends the section's data to the log file.</summary>
        private void logFileWriter(LogFileSection section, bool clearCachedData, StreamWriter file)
        {
            section.WriteTo(file);
        }

        /// <summary>The message with the log file it is about.</summary>
        private string QualifyMessage(string message)
        {
            return "Logger (" + m_logFilePath + "): " + message;
        }
    }
}
