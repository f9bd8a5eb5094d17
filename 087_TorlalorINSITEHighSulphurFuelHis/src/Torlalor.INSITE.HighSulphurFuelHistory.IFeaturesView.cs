/*
 * Declares the client-side view contract. Setter methods fill titles, headings and two grids
 * addressed by row or index, and DisableUI and OnCalibrationLackingParameters change the page
 * state. The four events report user-interface lifecycle steps and the model to use.
 */
namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    using System;

    /// <summary>
    /// This is the interface for the Select High Sulphur Fuel History view client side.
    /// </summary>
    public interface IFeaturesView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText);

        void SetTOTheLOfTheEngineGrid(string headingText);

        void SetRAFTHighSulphurFuelEventInfoGrid(string headingText);

        /// <summary>
        /// A row takes a display name and a unit here, and UpdateTOTLOfTheEngineParameterValue
        /// later writes a value to a row.
        /// </summary>
        void PoulateTOTheLOfTheEngineGrid(int row, string displayName, string unit);

        void UpdateTOTLOfTheEngineParameterValue(int row, string value);

        void DisableUI();

        void SetUpRAFTHighSulphurFuelEventInfoGridRows(int rowCount);

        void PolulateRAFTHighSulphurFuelEventInfoGridData(int index, string ecmRealTime, string engineHours);

        void UpdateLogOccurrence(int row, string displayOccurrence);

        /// <summary>
        /// These events match the presenter's LoadUIPage, Unload, SetModel and Init methods.
        /// </summary>
        event EventHandler OnLoadUIPage;

        event EventHandler OnUnload;

        event EventHandler<ModelArgs> SetModel;

        event EventHandler<InitArgs> OnInit;

        void OnCalibrationLackingParameters();
    }
}
