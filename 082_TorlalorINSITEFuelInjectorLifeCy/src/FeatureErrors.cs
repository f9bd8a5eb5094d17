namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The model's error codes; -1 (no code) is the calibration lacking parameters.
    /// </summary>
    public enum eErrorCodes
    {
        /// <summary>The ECM gave none of the module's information.</summary>
        EC_NODATASUPLIED = 1,

        /// <summary>A value could not be written to the ECM.</summary>
        EC_WRITEFAILED = 2
    }

    /// <summary>
    /// How an error is shown.
    /// </summary>
    public enum ErrorType
    {
        Error,
        NoData
    }

    /// <summary>
    /// An error as the error display shows it: its title and text.
    /// </summary>
    public class FeatureError
    {
        public FeatureError(string description, string title, ErrorType type)
        {
            Description = description;
            Title = title;
            Type = type;
        }

        public string Description { get; private set; }

        public string Title { get; private set; }

        public ErrorType Type { get; private set; }

        public override string ToString()
        {
            return Title + ": " + Description;
        }
    }

    /// <summary>
    /// The titles the feature's errors are shown under.
    /// </summary>
    public class ErrorsToManage
    {
        public string GetTitleForError(int errorId)
        {
            switch (errorId)
            {
                case (int)eErrorCodes.EC_NODATASUPLIED:
                    return GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("NoDataTitle");
                case -1:
                    return GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("CalibrationLackingParametersTitle");
                default:
                    return GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("ErrorTitle");
            }
        }
    }
}
