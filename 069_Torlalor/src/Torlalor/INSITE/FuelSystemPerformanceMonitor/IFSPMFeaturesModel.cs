namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface defining the methods for FSPM Features model class.
    /// </summary>
    public interface IFSPMFeaturesModel
    {
        /// <summary>
        /// Fires, if there is any error occurred.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// To get engine information grid data.
        /// </summary>
        /// <returns>dictionary of parameter names and value</returns>
        Dictionary<string, string> GetEngineInformationGridData();

        /// <summary>
        /// Get performance monitor grid data.
        /// </summary>
        /// <returns>dictionary of parameter name and values.</returns>
        Dictionary<string, string> GetPerformanceMonitorGridData();

        /// <summary>
        /// Export Engine information and performance monitor grid to CSV.
        /// </summary>
        /// <param name="EngineInformation">Engine Info file name.</param>
        /// <param name="performanceMonitor">Performance Monitor Info file name.</param>
        /// <returns>false if export fails.</returns>
        bool Export(string EngineInformation, string performanceMonitor);

        /// <summary>
        /// To read all the ECM parameter values.
        /// </summary>
        /// <param name="parameterID">Parameter Id.</param>
        /// <returns>string of parameter values. </returns>
        string ReadParameter(int parameterID);

        /// <summary>
        /// To get default export CSV file path.
        /// </summary>
        /// <returns>default export CSV file path.</returns>
        string GetCSVFileLocation();

        /// <summary>
        /// To check whether any test is supported by ECM.
        /// </summary>
        /// <param name="lTisId">Test ID.</param>
        /// <returns>true if supported.</returns>
        bool IsTISSupported(int lTisId);

        /// <summary>
        /// To check whether any test is enabled by ECM.
        /// </summary>
        /// <param name="lTisId">Test ID.</param>
        /// <returns>true if enabled.</returns>
        bool IsTISEnabled(int lTisId);

        /// <summary>
        /// Check Image file connection.
        /// </summary>
        /// <returns>true if it is an image connection.</returns>
        bool IsImageConnection();

        /// <summary>
        /// Check Simulator connection.
        /// </summary>
        /// <returns>true if running in Simulator connection.</returns>
        bool IsSimulatorConnection();

        /// <summary>
        /// Reset FSPM Event counts and Maximum RPM Event.
        /// </summary>
        /// <returns>returns 16 bit value, 0 means success.</returns>
        int PerformReset();
    }
}
