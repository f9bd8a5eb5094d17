namespace Torlalor.INSITE.CNL.AddInFramework.PresenterInterfaces.ConMan
{
    /// <summary>
    /// A presenter that follows the connection manager's ECM connection.
    /// </summary>
    public interface IConManPresenter
    {
        /// <summary>
        /// Called with the connection ID and status when a controller connection is made.
        /// </summary>
        void ECMConnectionEstablished(string connectionId, CONMANEVENTSLib.ConnectionStatusEnum status);

        /// <summary>
        /// Called with the connection ID when a controller connection ends.
        /// </summary>
        void ECMConnectionTerminated(string connectionId);
    }
}
