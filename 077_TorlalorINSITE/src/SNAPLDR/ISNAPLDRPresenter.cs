namespace Torlalor.INSITE.SNAPLDR
{
    using CONMANEVENTSLib;

    /// <summary>
    /// Module presenter interface which defines the methods and properties 
    /// required to act as a presenter for a SNAPLDR module
    /// </summary>
    public interface ISNAPLDRPresenter
    {
        /// <summary>
        /// Gets or sets the kernel reference
        /// </summary>
        object Kernel { get; set; }

        /// <summary>
        /// Initialize the Addin.
        /// </summary>
        void InitApplication(object application);

        /// <summary>
        /// Loads the SNAPLDR page on UI when the back button is clicked in the error display area.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Function for determine is the SNAPLDR addin is available.
        /// </summary>
        /// <returns>true if addin is available else false</returns>
        bool IsSNAPLDRAddinMenuAvailable();

        /// <summary>
        /// Display the SNAPLDR addin in the host environment
        /// </summary>
        void ShowSNAPLDRAddin();

        /// <summary>
        /// Sets the reference to the model in the model.
        /// </summary>
        /// <param name="SNAPLDRModel">The model.</param>
        void SetModel(ISNAPLDRModel SNAPLDRModel);

        /// <summary>
        /// Called when back button clicked in error display area.
        /// </summary>
        void OnBackButtonClick();

        /// <summary>
        /// Cleans up any resources owned by the view.
        /// </summary>
        void Unload();
        /// <summary>
        /// Callback to be called when the ECM connection is established.
        /// </summary>
        /// <param name="connectionId">The connection id of the connection.</param>
        void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status);
        /// <summary>
        /// Counterpart of ECMConnectionEstablished. It takes the same string connection id but no
        /// ConnectionStatusEnum, so the termination carries no status.
        /// ISNAPLDRModel.SetConnectionId takes the id as an int, so an id received here needs
        /// converting before it is handed to the model.
        /// </summary>
        void ECMConnectionTerminated(string connectionId);
    }
}
