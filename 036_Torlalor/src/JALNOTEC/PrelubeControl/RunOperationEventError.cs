using System.ComponentModel;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Error enum related to run operation.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Failed to start the operation.
        /// </summary>
        [Description("The ECM did not start the prelube.")]
        StartOperationFailed,

        /// <summary>
        /// Failed to stop the operation.
        /// </summary>
        [Description("The ECM did not stop the prelube.")]
        StopOperationFailed,

        /// <summary>
        /// The ECM could not be reached for the operation.
        /// </summary>
        [Description("The ECM could not be reached.")]
        InformationCommunication
    }
}
