namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    using System;

    /// <summary>
    /// Enumeration types for Operation Input Argument.
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// Start Operation.
        /// </summary>
        Start = 0,
        
        /// <summary>
        /// Stop Operation.
        /// </summary>
        Stop,
    }

    /// <summary>
    /// Interface to interact with Test UI and Model.
    /// </summary>
    /// <seealso cref="ITestPresenter"/>
    public interface ITestPresenter
    {
        /// <summary>
        /// API to run tests in CNL Host.
        /// </summary>
        void StartTest();

        /// <summary>
        /// API to stop tests in CNL Host.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize function to update registry path.
        /// </summary>
        /// <param name="regKeyPath">Registry path variable.</param>
        /// <param name="errorDisplayValue">Object for error display.</param>
        /// <param name="kernel">Object for kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads Ignition Coil Override Test User Interface
        /// when it is launched.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Updates the tool based on whether to show the test or disable
        /// it based on the connection setting.
        /// </summary>
        /// <param name="testModel">Interface for ignition Coil Override Test.</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Counterpart to LoadUIPage, just as the view's UnloadUIPage event pairs with its
        /// LoadUIPage event. Coils forced into the ToolOverride state are returned through the
        /// model's StopTest, which takes the coil list, so the presenter's StopTest is the path
        /// that restores them.
        /// </summary>
        void Unload();
    }
}
