namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// What the page asks of its presenter: its model, its start, and the shell's Start and Stop.
    /// </summary>
    public interface ITestPresenter
    {
        void SetModel(ITestModel testModel);

        /// <summary>
        /// The kernel is the test kernel: the page's texts, error display and event publisher.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void StartTest();

        void StopTest();

        void Unload();
    }
}
