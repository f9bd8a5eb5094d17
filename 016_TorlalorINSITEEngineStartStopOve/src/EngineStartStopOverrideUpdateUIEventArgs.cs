using System;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    /// <summary>
    /// Carries one label update from the model to the controller: which label, the text, and an
    /// optional unit.
    /// </summary>
    public sealed class EngineStartStopOverrideUpdateUIEventArgs : EventArgs
    {
        #region -- Construction --

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EngineStartStopOverrideUpdateUIEventArgs(

            EngineStartStopOverrideControlUpdate updateUI = EngineStartStopOverrideControlUpdate.Unknown,
                string value = null, string unit = null)
        {
            // With every default taken, UpdateUI is Unknown, which the controller's switch
            // ignores.
            UpdateUI = updateUI;
            Value = value;
            Unit = unit;
        }

        /// <summary>
        /// Constructor used to initialize the control to be updated and the new updated value of the label.
        /// </summary>
        /// <param name="updateUI">The control to be updated.</param>
        /// <param name="value">The updated value of the label.</param>
        public EngineStartStopOverrideUpdateUIEventArgs(
            EngineStartStopOverrideControlUpdate updateUI,
            string value)
        {
            // Unit is left null here; only the first constructor sets it.
            UpdateUI = updateUI;
            Value = value;
        }
        #endregion -- Construction --

        #region -- Properties --

        /// <summary>
        /// Selects which label the controller updates.
        /// </summary>
        public EngineStartStopOverrideControlUpdate UpdateUI { get; set; }

        /// <summary>
        /// The updated value displayed to the operator.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Unit text shown beside the value; null when the label has none.
        /// </summary>
        public string Unit { get; set; }

        #endregion -- Properties --
    }
}
