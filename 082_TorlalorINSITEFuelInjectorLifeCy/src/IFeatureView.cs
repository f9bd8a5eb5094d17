using System;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The fuel injector life cycle page: a grid of value, unit and label rows, the module's
    /// description, a busy indicator and the check box that holds the data acquisition rate.
    /// </summary>
    public interface IFeatureView
    {
        /// <summary>
        /// The page is loaded (shown for the first time).
        /// </summary>
        event EventHandler Load;

        /// <summary>
        /// The user checked or cleared the data acquisition rate check box.
        /// </summary>
        event EventHandler DAQRateChanged;

        /// <summary>
        /// Whether the data acquisition rate is held (checked).
        /// </summary>
        bool DaqRateCheckBoxState { get; }

        /// <summary>
        /// What the grid shows for a value the page cannot show.
        /// </summary>
        string EmpyString { get; }

        void ShowWaitCursor();

        void HideWaitCursor();

        /// <summary>
        /// Blocks the page while it prepares its data (the text says why); false ends it.
        /// </summary>
        void SetBusyIndicator(bool busy, string text = null);

        void LogMessage(string message, MessageType messageType);

        /// <summary>
        /// Prepares the page for reading the given number of parameters of each module.
        /// </summary>
        void ReadForLoop(int[] modules, int parameterCount);

        /// <summary>
        /// Whether the page has a place for the parameter at the given position of the module at
        /// the given position of the last ReadForLoop.
        /// </summary>
        bool CheckIfParameterSupported(int moduleIndex, int parameterIndex);

        /// <summary>
        /// Writes a cell of the grid (column 0 value, 1 unit, 2 label), with the text's horizontal
        /// alignment (a HorizontalAlignment: 0 left, 1 right, 2 center).
        /// </summary>
        void SetValueInGrid(int row, int column, string text, int alignment = 0);

        void ShowInformationText(string text);
    }
}
