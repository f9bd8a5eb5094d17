// *** INTERFACE ***

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Public Interface
    /// Provide interactions with XML will be completed through SCIL parameters.
    /// </summary>
    public interface ICoolantThermostatActuatorTestPresenter
    {
        /// <summary>
        /// To Start the Test
        /// </summary>
        void StartTest();

        /// <summary>
        /// To Stop the Test
        /// </summary>
        void StopTest();


        /// <summary>
        /// Initializing with service data
        /// </summary>
        /// <param name="regKeyPath">Registry Key Path</param>
        /// <param name="errorDisplayValue">IErrorDisplayHandler</param>
        /// <param name="kernel">Kernel</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// To load Flash UI Page
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Set Model
        /// </summary>
        /// <param name="testModel">ITestModel</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Check and stop test if running while closing Flash UI.
        /// </summary>
        void Unload();
    }
}
