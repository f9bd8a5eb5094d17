namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Linq;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.CommunicationServices;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Class that holds the data and implements business rules.
    /// </summary>
    [Guid("4DC249FE-77E5-46B7-8722-2E4BC03194D9")]
    [ProgId("Torlalor.ChargeSessionHistoryModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel, CONMANEVENTSLib.IConnectionLostEvents {
        /// <summary>
        /// The error occurred.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> m_ErrorOccurred;

        /// <summary>
        /// The kernel globals.
        /// </summary>
        private object m_kernelGlobals;

        /// <summary>
        /// The m ECM services.
        /// </summary>
        private IECMServices m_EcmServices;

        /// <summary>
        /// The m ECM Data Service
        /// </summary>
        private IDataService m_EcmDataService;

        /// <summary>
        /// The parameterless public constructor is needed because the class is created through COM
        /// by its ProgId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturesModel() {
        }

        /// <summary>
        /// Occurs when an error occurs while handling application logic.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred {
            // Subscriptions go to a private delegate field, so OnError can read that field
            // directly when raising the event.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                m_ErrorOccurred += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                m_ErrorOccurred -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="ErrorOccurred"/> event based on the specified <see cref="FeatureError"/>.
        /// </summary>
        /// <param name="error">The error to include in the <see cref="ErrorOccurred"/> event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnError(FeatureError error) {
            // The delegate is copied first so that a handler unsubscribing on another thread
            // cannot leave a null between the check and the call.
            EventHandler<ErrorOccurredEventArgs> handler = m_ErrorOccurred;
            // With no subscribers the error is dropped silently rather than thrown.
            if (handler != null) {
                // Handlers run on the calling thread, in subscription order; an exception from one
                // of them stops the rest and reaches OnError's caller.
                handler(this, new ErrorOccurredEventArgs(error));
            }
        }

        /// <summary>
        /// To initialize the Registry key path
        /// </summary>
        /// <param name="regKeyPath">Register Path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(string regKeyPath) {
            // Registry setup is left entirely to the helper base class; any work added here should
            // run after this call.
            base.Init(regKeyPath);
            // As the host's helper the model has its kernel from the helper base.
            m_kernelGlobals = ECMServices;
            m_EcmServices = ECMServices;
        }

        /// <summary>
        /// Used to unload the data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UnLoad() {
            // Base cleanup runs here; any local cleanup should be added before this call so it can
            // still use what the base releases.
            base.UnLoad();
        }


        /// <summary>
        /// To Get the Read Log Array
        /// </summary>
        /// <param name="parameterID">Parameter ID</param>
        /// <returns>To return the Read Log Array Object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IArray InternalReadLogArray(int parameterID) {
            // The array is read through the kernel's reader, from the ECU the feature works on;
            // callers receive null when it cannot be read, and ErrorOccurred tells why.
            try {
                IConnection connection = m_EcmServices.Connections.Get(ConnectionId);
                IECU ecu = connection.Systems.Cast<ISystem>().Select(system => system.GetECU(ModuleId)).First(found => found != null);
                IReader reader = ((ICommunicationServices)m_EcmServices.CommunicationServices).Connector.GetReader(ConnectionId);
                Kernel.ECMServicesCommonTypes.IParameterValue log = reader.GetArrayValue(parameterID, ecu.SourceAddress,
                    Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus == ECMServicesErrorCodes.NoError) {
                    return new LogArray(parameterID, log.ValueAsCollection(), log.ReadStatus);
                }
            }
            catch (Exception ex) {
                HandleException(ex);
            }
            OnError(FeatureError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// To get Enumeration
        /// </summary>
        /// <param name="enumId">Emum ID</param>
        /// <returns>To return the I Enumeration</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumeration GetEnumeration(int enumId) {
            return m_EcmServices.MetadataServices.Enumerations.GetEnumeration(enumId, ConnectionId, ModuleId);
        }
        /// <summary>
        /// Setting the initial values by using kernel
        /// </summary>
        /// <param name="registryPath">Registry Path</param>
        /// <param name="kernel">Kernel object</param>
        /// <param name="connectionId">Connection Id</param>
        /// <param name="moduleId">Module Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKernel(string registryPath, object kernel, string connectionId, int moduleId) {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, connectionId, moduleId);
            m_kernelGlobals = kernel;
            m_EcmServices = ECMServices;
        }

        /// <summary>
        /// Part of the connection-lost event interface; the model takes no action when the link
        /// drops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectionInterrupted() {

        }

        /// <summary>
        /// Nothing is reloaded when the connection comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectionRestored() {

        }
    }
}
