namespace Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency;
    #endregion

    public interface IAFTDieselOxidationCatalystEfficiencyModel
    {
        #region Methods
        /// <summary>
        /// Each item in the returned collection is one log entry to show.
        /// </summary>
        ICollection<ADOCDEfficiencyLogParameterInfo> ReadAftDieselOxidationCatalystEfficiencyLogParameter();

        /// <summary>
        /// The part number of the ECM the feature works on.
        /// </summary>
        string ReadPartNumber();

        /// <summary>
        /// The name of the ECM the feature works on.
        /// </summary>
        string ReadPartName();

        /// <summary>
        /// Read failures are signalled through this event.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        #endregion
    }
}
