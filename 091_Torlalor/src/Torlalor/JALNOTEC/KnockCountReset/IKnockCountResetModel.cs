using System;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// IKnockCount Model Interface
    /// </summary>
    public interface IKnockCountResetModel
    {
       # region Events
        /// <summary>
        /// Event to update the knock deration count field when it changes.
        /// </summary>
        event EventHandler<KnockDerateMonitorUpdatedEventArgs> KnockDerateMonitorUpdated;

        /// <summary>
        /// Event to update the knock count field when it changes.
        /// </summary>
        event EventHandler<KnockCountMonitorUpdatedEventArgs> KnockCountMonitorUpdated;
        
        /// <summary>
        /// Event to update the Heavy knock deration count field when it changes.
        /// </summary>
        event EventHandler<HeavyKnockDerateCountMonitorUpdatedEventArgs> HeavyKnockDerateCountMonitorUpdated;
        
        /// <summary>
        /// Event to update the button state when reset operation or read operation is performed.
        /// </summary>
        event EventHandler<KnockCountButtonStateUpdatedEventArgs> ButtonStateUpdated;

        /// <summary>
        /// Event to notify the success of resetting the knock count or knock derate.
        /// </summary>
        event EventHandler<KnockCountResetSuccessEventArgs> ResetSuccess;

        /// <summary>
        /// Event to handle the error.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event to update the parameter value when it is changed in the ECM.
        /// </summary>
        event EventHandler<KnockCounterParameterUpdatedEventArgs> CounterParameterUpdated;
        
        #endregion

        #region Methods

        /// <summary>
        /// This function is used to monitor Filed values
        /// </summary>
        void StartMonitoring();

        /// <summary>
        /// Function to get the connection type.
        /// </summary>
        /// <returns></returns>
        ConnectionType GetConnectionType();
        
        /// <summary>
        /// This function is used to get the bank cylinder counts.
        /// </summary>
        /// <param name="bankCylinderCountA"></param>
        /// <param name="bankCylinderCountB"></param>
        void GetBankCylinderCount(ref long bankCylinderCountA, ref long bankCylinderCountB);

        /// <summary>
        /// This function is used to Initialize this model.
        /// </summary>
        /// <param name="regKeyPath">Feature module registery path </param>
        /// <param name="Kernel">kernel object</param>
        /// <param name="ModuleID">module ID</param>
        /// <param name="connectionID">ECM connection ID.</param>
        void InitModel(string regKeyPath, object Kernel, int ModuleID, int connectionID);
        
        /// <summary>
        /// This function is used to get the formatted value of a token
        /// </summary>
        /// <param name="TokenID"></param>
        /// <returns></returns>
        string GetDisplayValue(int TokenID);

        /// <summary>
        /// This function gets the Application cylinder count value from ECM
        /// </summary>
        /// <param name="applicationCylinderCountA"></param>
        /// <param name="applicationCylinderCountB"></param>
        void GetApplicationCylinderCount(ref long applicationCylinderCountA, ref long applicationCylinderCountB);

        /// <summary>
        /// Function to get the raw value.
        /// </summary>
        /// <param name="tokenId"></param>
        /// <returns></returns>
        object GetRawValue(int tokenId);

        /// <summary>
        /// Function to reset the knock count.
        /// </summary>
        /// <param name="parameterValueA"></param>
        /// <param name="parameterValueB"></param>
        void ResetKnockCount(out long parameterValueA, out long parameterValueB);

        /// <summary>
        /// Function to reset knock deration.
        /// </summary> 
        /// <param name="parameterValueA"></param>
        /// <param name="parameterValueB"></param>
        void ResetKnockDerate(out double parameterValueA, out double parameterValueB);

        /// <summary>
        ///  This method checks whether the Feature is available or not
        /// </summary>
        void IsFeatureAvailable(ref EnabledFeature enableFeature, ref EnabledFeature enumDerateEnable);

        /// <summary>
        /// Check feature availability for printing
        /// </summary>
        /// <returns></returns>
        void IsFeatureAvailableForPrinting(ref EnabledFeature enableFeature, ref EnabledFeature enumDerateEnable);

        
    #region HighKD count specific

        /// <summary>
        /// This method allows to set connection ID for printing from secondary ECM
        /// </summary>
        void ResetConnectionIDForPrinting();

        /// <summary>
        /// This function is used to reset the left bank heavy knock counts.
        /// </summary>
        void ResetLBHDKCounts();

        /// <summary>
        /// This function is used to reset the right bank heavy knock counts.
        /// </summary>
        void ResetRBHDKCounts();

        /// <summary>
        /// Function to write parameter value to ECM.
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        void WriteCounterValue(int paramId, string value);

        /// <summary>
        /// Function to read parameter value.
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="bankType">0 for HDK flag A, 1 for HDK flag B.</param>
        /// <returns></returns>
        string ReadCounterValue(int paramId, int bankType);

        /// <summary>
        /// This function is used to get the HDK flag state type.
        /// </summary>
        /// <param name="bankType">0 for HDK flag A, 1 for HDK flag B.</param>
        void GetHDKCFlagStateType(int bankType);

        /// <summary>
        /// this function is used to get updated value for token based on bank.
        /// </summary>
        /// <param name="sourceBank"></param>
        /// <param name="nToken"></param>
        /// <returns></returns>
        int GetupdatedHDKCounters(int sourceBank, int nToken);
        #endregion
        #endregion

    }
}
