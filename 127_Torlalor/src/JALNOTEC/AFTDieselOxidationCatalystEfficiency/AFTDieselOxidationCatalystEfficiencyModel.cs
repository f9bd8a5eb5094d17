using System;
using System.Collections.Generic;
using System.Globalization;
using CNL = Torlalor.JALNOTEC.CNL.SpecialFeatures;
using CNLErrors = Torlalor.JALNOTEC.CNL.Errors;
using CNLFactory = Torlalor.JALNOTEC.CNL.Factory;
using CommercialMessageLogger = Torlalor.JALNOTEC.MessageLogger;
using CONMANINTERFACES = CONMANEVENTSLib;
using EcmServiceApiTypeLib = ECMSERVICESAPILib;
using ECMServicesApi = Torlalor.INSITE.Kernel.ECMServicesAPI;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// The model is exposed to COM under a fixed ProgId and Guid, and only through its interfaces,
    /// because ClassInterfaceType.None creates no class interface. Changing the Guid or the ProgId
    /// changes the COM identity that callers use to create this class. The class also implements
    /// IConnectionLostEvents, so it can receive connection-lost and connection-restored callbacks;
    /// both handlers are currently empty. Its errors reach listeners only through ErrorOccurred,
    /// which RaiseErrorOccurredEvent invokes with the null-conditional operator, so nothing is
    /// raised when no listener is attached.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.AFTDieselOxidationCatalystEfficiencyModel.1")]
    [Guid("35BB1529-0EFC-4e8d-A783-90ADE2B7EAA3")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AFTDieselOxidationCatalystEfficiencyModel : CNL.SpecialFeatures.ECMPropertyPageHelper, IAFTDieselOxidationCatalystEfficiencyModel, CONMANINTERFACES.IConnectionLostEvents
    {
        #region Constants

        /// <summary>
        /// The DOC efficiency log: the ECM's array 0x0127 (the part names no id, so it takes the
        /// part's own), one record a row of two elements, the ECM run time (s) and the DOC
        /// efficiency calculation value.
        /// </summary>
        private const int AFTDOCDEfficiencyLogArrayId = 0x0127;

        /// <summary>
        /// The elements of one log record.
        /// </summary>
        private const int LogRecordLength = 2;

        #endregion Constants

        #region Private Variables

        /// <summary>
        /// Used for locking data access and update operations.
        /// </summary>
        private readonly object dataUpdateLock = new object();

        /// <summary>
        /// Used for accessing data from the ECM services.
        /// </summary>
        private ECMServicesApi.IDataService dataService;

        #endregion

        // Method to allow the application to handle cases in which an error may have occurred.
        #region IAFTDieselOxidationCatalystEfficiencyModel events

        /// <summary>
        /// This event occurs when CNLFactory.ECMDataManager encounters an error.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AFTDieselOxidationCatalystEfficiencyModel class.
        /// </summary>
        public AFTDieselOxidationCatalystEfficiencyModel()
        {
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Raises an event related to an error that may have been received from the ECM or the ECM services.
        /// </summary>
        /// <param name="error">The error that occured.</param>
        private void RaiseErrorOccurredEvent(FeatureError error)
        {
            // If the ErrorOccurred event does contain listeners, then raise the event.
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        /// <summary>
        /// The ECU the feature works on, on its connection.
        /// </summary>
        private ECMServicesApi.IECU GetECU(ECMServicesApi.IConnection connection)
        {
            foreach (ECMServicesApi.ISystem system in connection.Systems)
            {
                ECMServicesApi.IECU ecu = system.GetECU(ModuleId);
                if (ecu != null)
                {
                    return ecu;
                }
            }
            return null;
        }

        /// <summary>
        /// An ECM run time in seconds as hours (however many), minutes and seconds.
        /// </summary>
        private static string FormatRunTime(double seconds)
        {
            TimeSpan runTime = TimeSpan.FromSeconds(seconds);
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(runTime.TotalHours), runTime.Minutes, runTime.Seconds);
        }

        #endregion Private Methods

        #region IAFTDieselOxidationCatalystEfficiencyModel Methods

        /// <summary>
        /// Reads the DOC efficiency log from the ECM through the kernel: one entry a record, its
        /// run time as hh:mm:ss beside the raw seconds and its calculation value as the ECM gives
        /// it. A log that cannot be read raises ErrorOccurred and gives no entries.
        /// </summary>
        public ICollection<ADOCDEfficiencyLogParameterInfo> ReadAftDieselOxidationCatalystEfficiencyLogParameter()
        {
            List<ADOCDEfficiencyLogParameterInfo> logParameterInfos = new List<ADOCDEfficiencyLogParameterInfo>();
            lock (dataUpdateLock)
            {
                try
                {
                    ECMServicesApi.IConnection connection = ECMServices.Connections.Get(ConnectionId);
                    IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                    IParameterValue log = reader.GetArrayValue(AFTDOCDEfficiencyLogArrayId, GetECU(connection).SourceAddress,
                        Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                    if (log.ReadStatus != ECMServicesApi.ECMServicesErrorCodes.NoError)
                    {
                        RaiseErrorOccurredEvent(FeatureError.FailedToReadParameterData);
                        return logParameterInfos;
                    }

                    List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                    for (int index = 0; index + LogRecordLength <= elements.Count; index += LogRecordLength)
                    {
                        double ecmRunTime = elements[index].ValueAs<double>();
                        logParameterInfos.Add(new ADOCDEfficiencyLogParameterInfo(FormatRunTime(ecmRunTime), elements[index + 1].Value, ecmRunTime));
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    RaiseErrorOccurredEvent(FeatureError.FailedToReadParameterData);
                }
            }
            return logParameterInfos;
        }

        /// <summary>
        /// The part number of the ECM as the kernel knows it.
        /// </summary>
        public string ReadPartNumber()
        {
            return GetECU(ECMServices.Connections.Get(ConnectionId)).ECMPartNumber;
        }

        /// <summary>
        /// The name of the ECM as the kernel knows it.
        /// </summary>
        public string ReadPartName()
        {
            return GetECU(ECMServices.Connections.Get(ConnectionId)).Name;
        }

        #endregion IAFTDieselOxidationCatalystEfficiencyModel Methods

        #region ECMPropertyPageHelper Abstract Methods

        /// <summary>
        /// This method should contain any initializations of resources, variables, and data that are required for the
        /// feature
        /// model to function. The basic model startup actions should ALSO be included in this method:
        /// base.Init(regKeyPath);
        /// </summary>
        /// <param name="regKeyPath">The registry path used to store data for the feature.</param>
        protected override void Init(string regKeyPath)
        {
            // The ECM Services API class is acccessed via the Kernel Object class, which is accessible after
            // calling the base.Init() method.
            base.Init(regKeyPath);
        }

        /// <summary>
        /// This method unloads all resources held in memory. This includes all references to other objects.  Called from
        /// the ECMPropertyPageHelper class.
        /// </summary>
        protected override void UnLoad()
        {
            // Call the base class to clean up.
            base.UnLoad();
        }

        #endregion ECMPropertyPageHelper Abstract Methods

        #region CONMANINTERFACES.IConnectionLostEvents Methods

        /// <summary>
        /// Method called when connection to the ECM is lost. This is a workaround to the fact that C# cannot recognize
        /// the
        /// static lib interface in the CONMANEVENTSLib.
        /// </summary>
        public void ConnectionInterrupted()
        {
        }

        /// <summary>
        /// Method called when connection to the ECM has been restored. This is a workaround to the fact that C# cannot
        /// recognize the
        /// static lib interface in the CONMANEVENTSLib.
        /// </summary>
        public void ConnectionRestored()
        {
        }

        #endregion CONMANINTERFACES.IConnectionLostEvents Methods
    }
}
