namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// Contract for the coordinator linking the test logic and the screen.
    /// </summary>
    public interface ITestPresenter
    {
        // To start test
        void StartTest();

        // To stop test
        void StopTest();

        // To initialize
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        // To Load UI Page
        void LoadUIPage();

        // To set Model
        void SetModel(ITestModel testModel);

        // To Call the function when Time consumed.
        void TimeCompleted();

        // Method to do stuffs while closing the view or changing the views
        void Unload();
    }
}
