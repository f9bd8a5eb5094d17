using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// Model side of the feature: reads monitor parameters, checks technician input against limits
    /// and writes accepted values to the engine controller. Token ids are passed as strings to the
    /// display and limit lookups and as ints to the write calls, so callers convert between the two
    /// forms.
    /// </summary>
    public interface IFeatureModel
    {

        /// <summary>
        /// Gets the full parameter list that should be monitored. This 
        /// includes the parameter list required to be monitored in order to calculate vehicle range, 
        /// instantaneous and total fuel economy; and the list that is needed 
        /// to validate inputs that the technician supplies to the feature. 
        /// </summary>
        List<int> CalculationParamList { get; }

        /// <summary>
        /// Returns the display info for the requested parameter id such as the description, and the units.
        /// </summary>
        /// <param name="parameterId">The paramater's id.</param>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// returns the display value for a given parameter/tokenID 
        /// note that the units need not be returned by this method.
        /// The actual presentation layout can be seen at the view layer.
        /// You may add 'place-holder' controls at the view layer, and then
        /// populate them with the display values passed down the MVP chain.
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Gets the parameters max and min limit values.
        /// </summary>
        /// <param name="tokenId">The token.</param>
        /// <param name="MaxLimitvalue">The maximum limitvalue.</param>
        /// <param name="MinLimitvalue">The minimum limitvalue.</param>
        void GetLimitValues(string tokenId, out string MaxLimitvalue, out string MinLimitvalue);

        /// <summary>
        /// Error Event Handler to raise error message to UI
        /// if feature encounters any error during the course of operation.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// reads the parameters from the service tool, preferably fetching
        /// all monitor parameters at once, building the ReadMonitorParameters 
        /// response IList object
        List<int> ReadMonitorParameters();

        /// <summary>
        /// Sets the calculation 'CalSel' type parameter to reflect the technician's
        /// desire to select one of 5 of the appropriate vehicle-capable 
        /// calculation methods.
        /// </summary>
        /// <param name="value">the decimal value of the calculation method chosen</param>
        /// <returns>true or false to signify the success or failure of setting
        /// the parameter on the ECM</returns>
        bool SetCalSelTypeParameter(string value);

        /// returns the raw value of a parameter (specified in the token Id)
        /// This is used by the appropriate calculation setups to setup
        /// the limits within the line-edit controls presented at the view level
        int GetRawValue(string tokenId);

        /// <summary>
        /// Writes single parameter value to the ECM.
        /// </summary>
        /// <param name="token">The parameter ID.</param>
        /// <param name="value">The parameter value.</param>
        void WriteParameter(int token, string value);

        /// <summary>
        /// Writes multiple parameter to the ECM.
        /// </summary>
        /// <param name="parameterID">The parameter ID.</param>
        /// <param name="value">The parameter value.</param>
        bool WriteInputParameters(int parameterID, string value);

        /// <summary>
        /// Validate user input is in valid format.
        /// </summary>
        /// <param name="value">The user input</param>
        /// <returns>boolean</returns>
        bool ValidateInputFormat(CalculationMethod selectedCalMethod, string value);

        /// <summary>
        /// Asks the ECM if the engine is running (per the CNL Methods), and returns
        /// true (Engine Running)/ or false (engine not running).
        /// </summary>
        /// <returns>true -OR- false to state the engine is running</returns>
        bool IsEngineRunning();

        /// <summary>
        /// Removes the extra zero.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>value</returns>
        string RemoveExtraZero(string value);

        /// <summary>
        /// Validates the parameter limit.
        /// </summary>
        /// <param name="parameterID">The parameter ID.</param>
        /// <param name="value">The value.</param>
        /// <returns>boolean</returns>
        bool validateParameterLimit(int parameterID, string value);

        /// <summary>
        /// Validates the Image Connection.
        /// </summary>
        /// <returns>boolean</returns>
        bool CheckImageConnection();

        /// <summary>
        /// Determines whether the given TIS (Test Result) ID is supported.
        /// </summary>
        /// <param name="lTisId">The TIS ID.</param>
        /// <returns>boolean</returns>
        bool IsTISSupported(int lTisId);
    }
}
