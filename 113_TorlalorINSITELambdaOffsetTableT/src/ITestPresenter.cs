using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// This interface lists the methods and properties that the presenter class
    /// exposes for test execution
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Start the test, that is begin polling of monitors 
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stop the test, i.e. stop polling monitors
        /// </summary>
        void StopTest();

        /// <summary>
        ///  Initialization of test presenter
        /// </summary>
        /// <param name="regKeyPath">path of registry Key</param>
        /// <param name="errorDisplayValue">represent error display</param>
        /// <param name="kernel">Kernel Instance</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// To Load Lambda offset Table UI
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets Instance of model to View
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Process to unload lambda Offset UI
        /// </summary>
        void Unload();

        /// <summary>
        /// Perform Closed Loop Lambda button click Action
        /// </summary>
        void OnClosedLoopLambdaButtonClicked();
        
        /// <summary>
        /// Perform Restore All Original Values Button Click Action
        /// </summary>
        void OnRestoreAllOriginalValuesBtnClick();

        /// <summary>
        /// Flag to Hold Initialization State
        /// </summary>
        bool _InitaializationCompleted { get; set; }

        /// <summary>
        /// Method to Update Parameter Value on UI
        /// </summary>
        void WriteParameter(int row, int col, string value);
        /// <summary>
        /// Method to Get Lambda Parameter Id's
        /// </summary>
        string GetLambdaParameterId(int row, int col);
        /// <summary>
        /// Method to Get Adjustable Parameter Id's
        /// </summary>
        string GetAdjParameterId(int row);
        /// <summary>
        /// Get Adjust Parameter Original Value
        /// </summary>
        string GetAdjParmOriginalValue(int row);
        /// <summary>
        /// Get Adjust Parameter Current Value
        /// </summary>
        string GetAdjParmChangedValue(int row);
        /// <summary>
        /// Write Adjustable Parameter 
        /// </summary>
        void WriteAdjustableParm(int row,string value);

        /// <summary>
        /// Get Parameter Name
        /// </summary>
        string GetParameterName(int parameterId);

        /// <summary>
        /// Get MNPAJEN Value
        /// </summary>
        int getMNPAJENValue();

        /// <summary>
        /// to Check for Supported Application before executing Test
        /// </summary>
        bool isTestSupported();
        /// <summary>
        /// To Set Start Button State
        /// </summary>
        void setStartButtonEnableState(bool state);

        /// <summary>
        /// Method to Get Parameter Original Value
        /// </summary>

        string GetLambdaOriginalValue(int row, int col);
        /// <summary>
        /// Method to Get Parameter Current Value
        /// </summary>
        string GetLambdaCurrentValue(int row, int col);


    }
}
