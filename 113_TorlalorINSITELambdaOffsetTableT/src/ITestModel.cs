using System;
using System.Collections.Generic;
using Torlalor.INSITE.Framework;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The Lambda Offset Table model interface exposed by the test
    /// model module.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Start the test.
        /// </summary>
        /// <returns>The resulting test state.</returns>
        TestState StartTest();

        /// <summary>
        /// Stop the test.
        /// </summary>
        /// <returns>The resulting test state.</returns>
        TestState StopTest();

        /// <summary>
        /// Retrieves display information about the specified parameter.
        /// </summary>
        /// <param name="parameterId">The parameter to retrieve.</param>
        /// <returns>The display information.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Retrieves the display value, units, and limitations of the specified token.
        /// </summary>
        /// <param name="tokenId">The id of the parameter to retrieve.</param>
        /// <returns>The token's display value, units, and limitations.</returns>

        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Get vaue of EngineSpeed Parameter
        /// </summary>
        int GetEngineSpeed();

        /// <summary>
        /// To Fetch the Default Value of Multipoint injection Adjustment Jump Enable parameter
        /// </summary>
        int GetMNPAJENvalue();

        /// <summary>
        /// To Get value of Lambda Offset Table Enable Parameter
        /// </summary>
        int Get_C_AFMODE_value();

        /// <summary>
        /// To Set Value to Lambda Offset Table Enable Parameter
        /// </summary>
        void set_C_AFMODE_value(string val);
        
        /// <summary>
        /// Event triggered when the test status is updated.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event triggered when an error has occurred.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event triggered when an error has occurred
        /// while running an operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event triggered when a monitor update is required.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event triggered when the test has stopped.
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Parameter ids the monitor grid polls and shows. The list is read only as a property, but
        /// the returned List can still be changed in place by any caller, so those changes are
        /// shared with the model.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Parameter ids for the adjustable parameter grid. The presenter's row-based accessors,
        /// such as GetAdjParameterId(row), index rows of that grid.
        /// </summary>
        List<string> SupportedAdjustableParametersList { get; }

        /// <summary>
        /// Parameter ids for the intake manifold pressure axis of the offset table.
        /// GetIntakeParmMaxlimit gives their upper limit as a string.
        /// </summary>
        List<string> SupportedIntakeManifoldParametersList { get; }
        /// <summary>
        /// Parameter ids for the supply gas methane percent axis. GetSupplyGasParmlimit gives their
        /// limit as a string.
        /// </summary>
        List<string> SupportedSupplyGasParametersList { get; }

        /// <summary>
        /// Parameter ids of the lambda offset cells, read together through readAllLambdaParams and
        /// shown in a grid addressed by row and column.
        /// </summary>
        List<string> SupportedLambdaOffsetParametersList { get; }

        /// <summary>
        /// The test's current status text. Local property.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Current state of the test.
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Sets the value of the specified parameter to the specified value.
        /// </summary>
        bool SetParameterValue(int parameterId, string desiredValue, out int BlockedParameterId, bool isVAlueRaw = false);

        /// <summary>
        /// To Perform KeyOff|KekyOn Operation
        /// </summary>
        void KeySwitchOnOff();

        /// <summary>
        /// To get Value of C_AFMODE_Original.
        /// </summary>
        int CAFMODE_OriginalValue { get; set; }

        /// <summary>
        /// issue CopyRAMtoEE command
        /// </summary>
        void issueCopyRAMToEECommand();

        /// <summary>
        /// Restore Default Mode
        /// </summary>
        void setDefaultMode();

        /// <summary>
        /// To Get Test Enable Parameter Value
        /// </summary>
        int getTestEnableParmValue();

        /// <summary>
        /// To set Run from RAM Mode 
        /// </summary>
        void setRAMMode(bool runFromRAM);

        /// <summary>
        /// To restore original Values
        /// </summary>
        void RestoreAllOriginalValues(IParameterValueGroup igroup);

        /// <summary>
        /// Get Group of Param in Lambda Offset Table group
        /// </summary>
        IGroup readAllLambdaParams();

        /// <summary>
        /// Get Intake Manifold Values
        /// </summary>
        IGroup ReadAllIntakeManifoldParms();
        /// <summary>
        /// Get Supply Gas Values
        /// </summary>
        IGroup ReadAllSGMPParms();
        /// <summary>
        /// Get Adjustable Values
        /// </summary>
        IGroup ReadAllAdjusatableParms();

        /// <summary>
        /// Checks if the connection is simulator
        /// </summary>
        bool IsSimulatorConnection();


        /// <summary>
        /// Check if Closed_Loop_Lambda is enabled.
        /// </summary>
        bool CheckPreSaveCondition();

        /// <summary>
        /// Set Engine Speed
        /// </summary>
        void SetEngineSpeed(string val);

        /// <summary>
        /// To get IntakeParmMaxlimit
        /// </summary>
        string GetIntakeParmMaxlimit();

        /// <summary>
        /// To get SupplyGasParmlimit
        /// </summary>
        string GetSupplyGasParmlimit();
        /// <summary>
        /// Reports whether a link to the engine controller is currently up. Callers can check this
        /// before reading or writing values, since SetParameterValue reports failure through its
        /// bool result and the blocked parameter id.
        /// </summary>
        bool IsConnectionActive();
    }
}
