/*
 * Declares the enumerations shared by the stop/start feature: operation states, status codes,
 * button modes, error codes and grid column positions.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel;
using ECMSERVICESAPILib;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    public enum FeatureState
    {
        Precondition,
        Running,
        Stopped,
        OperationFailed
    }
    /// <summary>
    /// Values are explicit, with Unknown at 255, apart from the 0 and 1 of the two known states.
    /// </summary>
    public enum FeatureStatus
    {
        Inactive = 0,
        Active = 1,
        Unknown = 255
    }

    public enum FeatureButtonState
    {
        Stop,
        Start
    }

    public enum FeatureError
    {
        None = 0,
        FailedToReadFeatureStatusEnum = 48001
    }
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed
    }
    /// <summary>
    /// Implicit values make ParameterColumnIndex 0 and ValueColumnIndex 1, so reordering them swaps
    /// the grid columns they address.
    /// </summary>
    public enum GridColumnIndex
    {
        ParameterColumnIndex, ValueColumnIndex
    }

}
