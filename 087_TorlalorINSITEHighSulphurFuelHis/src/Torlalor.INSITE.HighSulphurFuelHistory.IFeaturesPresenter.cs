namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    using System.Collections.Generic;

    /// <summary>
    /// This is the interface for the Select High Sulphur Fuel History presenter client side.
    /// </summary>
    public interface IFeaturesPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(IFeaturesModel featureModel);

        void Unload();

        /// <summary>
        /// Tool print returns rows of cell strings, and text print returns a single string.
        /// </summary>
        List<List<string>> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID);

        string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
    }
}
