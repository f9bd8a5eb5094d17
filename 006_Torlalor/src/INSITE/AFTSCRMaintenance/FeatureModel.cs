using System;

using ECMSERVICESAPILib;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.Api;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CONMANEVENTSLib;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Torlalor.JALNOTEC.AFTSCRMaintenance;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    /// <summary>
    /// Class that loads the INSITE class factory and facilitates communication with
    /// Con Man.
    /// </summary>
    /// <version>1.0.0</version>
    [Guid("9AEF4A04-5DD7-4742-8FB6-4BAD4BFC0ACE"),
    ClassInterface(ClassInterfaceType.None),
    ProgId("Torlalor.AFTSCRMaintenanceModel.1"),
    ComVisible(true)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, IConnectionLostEvents
    {
        #region EventHandler
        /// <summary>
        /// Backing delegate for ErrorOccurred. The custom accessors below keep each handler
        /// subscribed at most once.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> errorOccurred;

        /// <summary>
        /// Occurs when the error is occurred.
        /// </summary>
        /// <version>1.0.0</version>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // A null handler is ignored rather than stored.
                if (value == null) return;
                // we want to make sure we don't add multiple instances
                if (errorOccurred != null)
                {
                    // Removing first turns a repeated add of the same target and method into a
                    // no-op, so the handler still runs once per error.
                    errorOccurred -= value;
                }
                errorOccurred += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                errorOccurred -= value;
            }
        }

        /// <summary>
        /// Called when there is an error from the feature.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnErrorOccurred(FeatureError e)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            EventHandler<ErrorOccurredEventArgs> handler = errorOccurred;
            if (handler != null) handler(this, new ErrorOccurredEventArgs(e));

        }
        #endregion

        #region EventHandler
        private EventHandler<RunOperationEventArgs> errorOccurredInOperation;
        /// <summary>
        /// Occurs when the error occurrs inside operation.
        /// </summary>
        /// <version>1.0.0</version>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                if (value == null) return;
                // Same once-only rule as ErrorOccurred.
                if (errorOccurredInOperation != null)
                {
                    errorOccurredInOperation -= value;
                }
                errorOccurredInOperation += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                errorOccurredInOperation -= value;
            }
        }

        /// <summary>
        /// Called when [error occurred in operation].
        /// </summary>
        /// <param name="e">The e.</param>
        /// <version>1.0.0</version>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnErrorOccurredInOperation(int e)
        {
            EventHandler<RunOperationEventArgs> handler = errorOccurredInOperation;
            if (handler != null) handler(this, new RunOperationEventArgs(e));
        }
        #endregion

        #region Fields

        //Represents the Con Man Worker.
        private object ecmCommandWorker;

        //Represents the currently connected ECM's datalink type.  (e.g. J1939-Normal, J1939-EPA07-LargeFile) 
        private string cDatalinkType;

        //Represents the INSITE Kernel's Class Registry
        private IECMServices kernelServices;
        private IDataService dataService;

        //Represents the feature's ECM on the kernel's connection.
        private ECM ecm;
        #endregion

        #region Properties

        /// <summary>
        /// Casts the raw connection type to the enum without a range check.
        /// </summary>
        public ConnectionTypesEnum ConnectionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ConnectionTypesEnum)ECM.GetConnectedConnectionType(); }
        }

        /// <summary>
        /// The feature's ECM: the connection and ECU the host gave the helper.
        /// </summary>
        public ECM ECM
        {
            get { return ecm ?? (ecm = new ECM(ECMServices, ConnectionId, ModuleId)); }
        }

        /// <summary>
        /// The connection to the feature's ECM.
        /// </summary>
        public IConnectionManager ConnectionManager
        {
            get { return ECM; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the specified registry key path.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        /// <version>1.0.0</version>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(string regKeyPath)
        {
            //The INSITE Kernel is the one the host handed the helper.
            KernelInitializer.Kernel = ECMServices;
            // Order matters: kernelServices must be set before CreateManagedObject. If the kernel
            // does not implement IECMServices, the as-cast gives null and the create call throws.
            try
            {

                //Retrieve the INSITE Kernel's IECMServices class factory
                kernelServices = KernelInitializer.Kernel as IECMServices;

                //Retrieve the INSITE Kernel's IDataService class factory
                dataService = KernelInitializer.Kernel as IDataService;

                //Retrieve the currently selected ECM's datalink type.
                cDatalinkType = ECM.GetCurrentDatalinkType();

                //Create instance of the Con Man Worker via the INSITE Kernel's class registry
                ecmCommandWorker = kernelServices.CreateManagedObject(Clsids.ConManWorker);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        /// <version>1.0.0</version>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UnLoad()
        {
            //Release cached Con Man Worker
            kernelServices.ReleaseManagedObject(ecmCommandWorker);
            //Release cached Kernel Services
            kernelServices = null;
            //Release cached Data Services
            dataService = null;

            return;
        }

        /// <summary>
        /// Performs the reset.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PerformReset(ReplacementType type)
        {
            bool attributed = false;
            try
            {
                //Call Conman Worker to perform the action based on the selected Replacement Type.
                dynamic obj = ecmCommandWorker;

                //call attribution for reset
                int comAttr = obj.DatalinkCommunicationsAttribution;
                //Check whether the connection is available.
                //If the connection is not available, the attribution value will be o.
                if (comAttr != (int)ModuleCommandMessageReturnCodes.kNoError)
                {
                    // Any attribution other than kNoError ends the reset before anything is sent.
                    // The finally block then leaves the attribution untouched.
                    return comAttr;
                }
                attributed = true;

                //SYS_RESET
                if (type == ReplacementType.ReplaceAll)
                {
                    // Attribution stays 0 for the duration of the reset and is forced to -1 in
                    // finally.
                    obj.DatalinkCommunicationsAttribution = 0;
                    int sys_reset = obj.SendDatalinkSysReset();
                    // Blocks the calling thread for 15 s (15000 ms) while the controller restarts.
                    // On the UI thread the form stops responding for that whole time.
                    System.Threading.Thread.Sleep(15000); //Sleep for 15s

                    if (sys_reset == (int)ModuleCommandMessageReturnCodes.kMessageDelivered
                        || sys_reset == (int)ModuleCommandMessageReturnCodes.kMessageDeliveryFailure)
                    {

                        short iResponse = obj.ResponseReceived;
                        int response = obj.Response;
                        int iResponse_length = response & 0xFF;

                        //Send transportDirectConnectionToggle
                        dynamic ecm = ECM;
                        // Toggle first, then reconnect. Both happen only for the return codes
                        // listed in these two conditions.
                        ecm.ToggleDirectConnection();

                        //Connection established for custom file generation after reprogramming module.
                        ConnectionManager.TryConnect();

                    }
                    else if (sys_reset == (int)ModuleCommandMessageReturnCodes.kMCFileReceived ||
                        sys_reset == (int)ModuleCommandMessageReturnCodes.kMCFileReceivedCRCFailure ||
                        sys_reset == (int)ModuleCommandMessageReturnCodes.kMessageDelivered)
                    {
                        short iResponse = obj.ResponseReceived;
                        int response = obj.Response;
                        int iResponse_length = response & 0xFF;

                        //Send transportDirectConnectionToggle
                        dynamic ecm = ECM;
                        ecm.ToggleDirectConnection();

                        //Connection established for custom file generation after reprogramming module.
                        ConnectionManager.TryConnect();
                    }
                    // The raw SendDatalinkSysReset code is returned for every outcome, including
                    // codes that skip the reconnect.
                    return sys_reset;
                }
                else
                {
                    // Other replacement types pass their enum value as the int argument, so the
                    // enum numbers must match what the worker expects.
                    return obj.SendDatalinkAFTRcmReset((int)type);
                }
            }
            catch (System.Exception e)
            {
                // Any exception, including a failed dynamic member call, returns 0 instead of
                // propagating.
                return 0;
            }
            finally
            {
                //Decrease the call attributuon counter
                dynamic obj = ecmCommandWorker;
                // Runs on every exit path once the attribution check has passed, including the exception path.
                if (attributed)
                    obj.DatalinkCommunicationsAttribution = -1;
            }
        }

        /// <summary>
        /// Checks the status.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeatureStatus CheckStatus()
        {
            //Call Conman Worker to check the AFT SCR level PIDs.
            try
            {
                //Call attribution counter for SCR level update
                dynamic obj = ecmCommandWorker;
                // Attribution is 0 while the status check runs and goes back to -1 in finally.
                obj.DatalinkCommunicationsAttribution = 0;

                dynamic ecm = ECM;
                // The as-cast yields null when ECM does not implement IConnectionManager. The
                // toggle and reconnect are then skipped.
                IConnectionManager cm = ECM as IConnectionManager;
                if (cm != null && cm.IsConnected)
                {
                    ecm.ToggleDirectConnection();
                    ConnectionManager.TryConnect();
                }
                int oReturnValue = obj.CheckStatus();
                // The worker's int is cast straight to FeatureStatus, so an undefined number still
                // produces a value.
                return (FeatureStatus)oReturnValue;
            }
            catch (System.Exception e)
            {
                // Any failure, including one in the toggle or reconnect, is reported as
                // NotAttemptedFault.
                return FeatureStatus.NotAttemptedFault;
            }
            finally
            {
                //Decrease the call attributuon counter
                dynamic obj = ecmCommandWorker;
                obj.DatalinkCommunicationsAttribution = -1;
            }
        }

        /// <summary>
        /// Called when [connection interrupted].
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectionInterrupted()
        {
            //The ECM no longer answers: the user is told.
            OnErrorOccurred(FeatureError.ECMCommunicationError);
        }

        /// <summary>
        /// Called when [connection restored].
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectionRestored()
        {
            //The ECM answers again: no error, the user may reset again.
            OnErrorOccurred(FeatureError.NoError);
        }

        /// <summary>
        /// Shows the key off message.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowKeyOffMessage()
        {
            //A completed replacement takes effect at the next key cycle: the user is told to turn the key off.
            FeatureStatus status = CheckStatus();
            if (status >= FeatureStatus.AFTIntakeNOxSensorReplacementComplete && status <= FeatureStatus.AFTOutletNOxSensorReplacementComplete)
            {
                ShowMessageBox(Torlalor.Insite.AFTSCRMaintenance.Properties.Resources.ResourceManager.GetString("sf_keyoff_message"));
            }
        }
        #endregion
    }
}
