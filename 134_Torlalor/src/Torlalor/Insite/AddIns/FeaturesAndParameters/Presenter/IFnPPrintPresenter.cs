namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter
{
    /// <summary>
    /// Prints the features and parameters: as a CSV file, in the tool's image format, as text.
    /// </summary>
    public interface IFnPPrintPresenter
    {
        void CreateCSVFile(string moduleType, string FeatureID, string controlName);

        void PrintImageInToolFormat(object panel, string text, int fontSize, VSPrinter8Lib.VSPrinter printtool, int drawingHeight);

        string GetFnPDataInTextFormat(object panel, string text, int fontSize, int moduleType);
    }
}
