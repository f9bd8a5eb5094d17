namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;
    using System.Resources;
    using Torlalor.JALNOTEC.CNL.Events;
    using Torlalor.JALNOTEC.CNL.Localization;

    /// <summary>
    /// The test kernel the page hands its presenter: the page's texts, its error display and the
    /// common event publisher in one object, as the presenter takes each of them from it.
    /// </summary>
    internal class TestKernel : EventPublisher, ILocalizedStringProvider, IErrorDisplay
    {
        private readonly ILocalizedStringProvider strings;

        private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay;

        public TestKernel(ILocalizedStringProvider strings, Torlalor.INSITE.CNL.Errors.IErrorDisplay errorDisplay)
        {
            this.strings = strings;
            this.errorDisplay = errorDisplay;
        }

        public ResourceManager StringTable
        {
            get { return this.strings.StringTable; }
            set { this.strings.StringTable = value; }
        }

        public string MessageDisplayMode { get; set; }

        public string GetString(string id)
        {
            return this.strings.GetString(id);
        }

        public string GetString(Enum id)
        {
            return this.strings.GetString(id);
        }

        public string GetLocalizedString(string id)
        {
            return this.strings.GetLocalizedString(id);
        }

        public void Show(string message, string title)
        {
            this.errorDisplay.Show(message, title);
        }

        public void ShowError(object error)
        {
            this.errorDisplay.ShowError(error);
        }

        public void Clear()
        {
            this.errorDisplay.Clear();
        }
    }
}
