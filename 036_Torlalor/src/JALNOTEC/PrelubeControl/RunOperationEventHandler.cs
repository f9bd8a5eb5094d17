using Torlalor.INSITE.PrelubeControl;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Handles a failed prelube operation.
    /// </summary>
    /// <param name="sender">The model.</param>
    /// <param name="e">The operation's error.</param>
    public delegate void RunOperationEventHandler(object sender, RunOperationEventArgs e);
}
