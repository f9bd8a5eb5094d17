using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// The model the presenter receives through ITestPresenter.SetModel.
    /// </summary>
    public interface ITestModel
    {
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Separate from ErrorOccurred, and carries RunOperationEventArgs; subscribe to both to see
        /// every error.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        event EventHandler TestStopped;

        /// <summary>
        /// The status last held, unlike CheckTestStatus, which asks for a fresh one.
        /// </summary>
        TestStatus TestStatus { get; set; }                  

        TestState CurrentTestState
        {
            get;
            set;
        }                        

        /// <summary>
        /// Start and stop each return the TestState reached, so the caller gets the outcome from
        /// the return value.
        /// </summary>
        TestState StartTest();

        TestState StopTest();

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
     
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// To get the external file name 
        /// </summary>
        /// <returns>llp external lp file path</returns>
        string GetExternalFileName();

        /// <summary>
        /// Get Parameter read blockage flag
        /// </summary>
        /// <param name="parameterId">parameter id</param>
        /// <returns>flag </returns>
        bool IsReadBlocked(int parameterId);

        /// <summary>
        /// Get tool version
        /// </summary>
        /// <returns>tool version</returns>
        string GetCurrentToolVersion();

        /// <summary>
        /// Get connection status
        /// </summary>
        /// <returns>status</returns>
        bool CheckConnection();

        /// <summary>
        /// Get fault code detail
        /// </summary>
        /// <returns>fault code deatil with active status</returns>
        List<ECMFaultInfo> GetECMFaultCodeData();

        TestStatus CheckTestStatus();

        void StopMonitoring(bool stopMonitoring);
    }
}
