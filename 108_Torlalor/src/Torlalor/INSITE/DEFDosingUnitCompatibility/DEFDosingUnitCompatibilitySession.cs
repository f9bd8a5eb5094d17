using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// The decisions of the dosing unit the model reads first: the application identification and
    /// the certification level it reports, by their rows of the ECM's dosing unit information.
    /// </summary>
    public enum Decision
    {
        theDecision_AllowAppIdentification = GridRowIndex.AppIdentificationRow,
        theDecision_AllowCertiLevel = GridRowIndex.CertificationLevelRow,
    }

    /// <summary>
    /// The feature's session with the ECM: the data service it reads through.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataService">The data service, null when none is open</param>
        public Session(IDataService dataService)
        {
            DataService = dataService;
        }

        /// <summary>
        /// The data service of the session; null when none is open.
        /// </summary>
        public IDataService DataService { get; private set; }
    }

    /// <summary>
    /// Gives the feature its session. The host hands the kernel to the model only after building
    /// it, so the session given while the model is built has no data service yet; the model then
    /// takes its helper's in Init.
    /// </summary>
    public static class SessionFactory
    {
        /// <summary>
        /// The current session.
        /// </summary>
        /// <returns>The session</returns>
        public static Session GetSession()
        {
            return new Session(null);
        }
    }
}
