using System;
using Torlalor.INSITE.FuelLevelOverrideTest;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    public sealed partial class TestView
    {
        /// <summary>
        /// The page's title: its window's.
        /// </summary>
        private string PageTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The page's subtitle: its layout has no line for it, so it is only kept.
        /// </summary>
        private string PageSubtitle { get; set; }

        /// <summary>
        /// The contract's Initialize names the INSITE error display; its subscribers get the page's,
        /// the JALNOTEC one, which is an INSITE one.
        /// </summary>
        event Action<string, Torlalor.INSITE.CNL.Errors.IErrorDisplay, object> ITestView.Initialize
        {
            add
            {
                initializeRequested += value;
            }

            remove
            {
                initializeRequested -= value;
            }
        }

        /// <summary>
        /// The host's error display (the INSITE one, which the JALNOTEC one only names again).
        /// </summary>
        private sealed class HostErrorDisplay : Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay
        {
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public HostErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
            {
                this.display = display;
            }

            public void Show(string message, string title)
            {
                display.Show(message, title);
            }

            public void ShowError(object error)
            {
                display.ShowError(error);
            }

            public void Clear()
            {
                display.Clear();
            }
        }
    }
}
