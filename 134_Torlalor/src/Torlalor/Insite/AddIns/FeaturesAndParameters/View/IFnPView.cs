namespace Torlalor.Insite.AddIns.FeaturesAndParameters.View
{
    /// <summary>
    /// The features-and-parameters page as its presenter fills it: a tree grid of modules,
    /// features, sub-features and parameters (value, unit, limits, lock state) and a status line.
    /// </summary>
    public interface IFnPView
    {
        /// <summary>
        /// The text of the value being edited, before the cell takes it.
        /// </summary>
        string EditedText { get; }

        void SetTitle(string title);

        void SetColumnCaptions(string name, string value, string unit, string minimum, string maximum, string lockState);

        void ClearRows();

        /// <summary>
        /// Adds a row at the outline level (1 the module) and returns its number.
        /// </summary>
        int AddRow(int outlineLevel, string name, string value, string unit, string minimum, string maximum, string lockState);

        void ShowStatus(string text);
    }
}
