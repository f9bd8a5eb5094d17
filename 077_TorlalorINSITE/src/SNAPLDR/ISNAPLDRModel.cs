namespace Torlalor.INSITE.SNAPLDR
{
    using Torlalor.INSITE.CNL.Localization;
    using System.Windows.Forms;

    /// <summary>
    /// Module view interface which defines the methods and properties 
    /// required to allow a presenter to interface with the model.
    /// </summary>
    public interface ISNAPLDRModel
    {
        /// <summary>
        /// Initialize the model.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        /// <param name="shell">The shell (AddinFactory)</param>
        void Initialize(object kernel, object shell);

        void closeALLAddin();

        void DisconnectProductionConnection();

        bool CheckConnection();

        /// <summary>
        /// Keyed by a string token id, while IsReadBlocked takes an int parameter id.
        /// </summary>
        string GetDisplayValue(string tokenId);

        bool IsReadBlocked(int parameterId);

        /// <summary>
        /// The connection id is an int here but a string in the presenter's connection callbacks,
        /// so it must be converted before it is passed here.
        /// </summary>
        void SetConnectionId(int connectionId);

        string GetUnitShortName(string tokenId);

        bool IsDetectType135();

    }
}
