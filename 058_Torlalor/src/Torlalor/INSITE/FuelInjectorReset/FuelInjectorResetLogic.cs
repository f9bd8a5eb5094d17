/*
 * COM-visible property-page logic for fuel injector reset. Init fetches the ECM data service and
 * an add-in factory from the shell. IsFeatureSupported reads a capability parameter through the
 * logger service and tests one bit. ResetInjectors stores the chosen injectors and returns an
 * unstarted thread that runs ResetMethodInvoke. The COM event, the FeatureStatusUpdated property
 * and OnFeatureStatusUpdated all share one handler field, which UnLoad clears before marking the
 * object shut down.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Torlalor.INSITE.CNL.SpecialFeatures;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using ADDINFACTORYAPILib;
using ECMSERVICESAPILib;
using Events;

namespace Torlalor.INSITE.FuelInjectorReset
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true), Guid("9F01E0F9-F2B6-4b10-BF51-15BEE2411A50")]
    [ProgId("Torlalor.FuelInjectorResetLogic.1")]
    public partial class FuelInjectorResetLogic : ECMPropertyPageHelper, IFuelInjectorResetHelper, IFuelInjectorResetEvents
    {
        /// <summary>
        /// Guards only the store of the selected injector array in ResetInjectors.
        /// </summary>
        private object _monitor = new object();
        /// <summary>
        /// Set by Init; IsFeatureSupported only checks it for null.
        /// </summary>
        private IDataService _dataService;
        /// <summary>
        /// Backing store for both the COM event and the FeatureStatusUpdated property, so handlers
        /// added either way are invoked together, and setting the property replaces all of them.
        /// </summary>
        private EventHandler<FeatureStatusUpdatedEventArgs> _featureStatusUpdated;
        private EventHandler<ResetStatusEventArgs> _resetStatusUpdated;
        private bool _shutDown = false;
        private int _totalNumberOfInjectors;
        private int[] _selectedInjectorNumbers;
        /// <summary>
        /// Created by Init and used by the reset thread to build its requests; stays null if Init
        /// failed before this point.
        /// </summary>
        public IAddInFactory addInFactory;
        public int TotalNumberOfInjectors => _totalNumberOfInjectors;
        public bool IsDisposed { get => _shutDown; set => _shutDown = value; }
        public EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated { get => _featureStatusUpdated; set => _featureStatusUpdated = value; }

        public FuelInjectorResetLogic() { }

        protected override void Init(string regKeyPath)
        {
            try
            {
                // Any exception here is logged and swallowed, leaving any field not yet set null,
                // so IsFeatureSupported then reports InvalidApplicationState.
                var shell = (IInSiteLoaderShell2)ECMObject.Shell;
                _dataService = shell.GetECMDataService();
                addInFactory = new AddInFactoryClass();
            }
            catch (Exception)
            {
                // Registers the event source first when it is missing, so the write below has a
                // source to log under.
                if (!EventLogger.IsSourceExist(MessageConstant.EventSourceFir))
                    EventLogger.CreateNewEventSource(MessageConstant.EventSourceFir);

                EventLogger.WriteEventLog(MessageType.Error, MessageConstant.EventSourceFir, ResourceSpecialFeatures.CNLError_InitializationError);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                _shutDown = true;
                // Drops every listener, including those added through the COM event.
                _featureStatusUpdated = null;
                _dataService = null;
            }
            catch(Exception e)
            {
                if (!EventLogger.IsSourceExist(MessageConstant.EventSourceFir))
                    EventLogger.CreateNewEventSource(MessageConstant.EventSourceFir);

                EventLogger.WriteEventLog(MessageType.Error, MessageConstant.EventSourceFir, ResourceSpecialFeatures.CNLError_CleanupError + ": " + e.Message + "\n\n" + e.StackTrace);
            }

            // Written even when the cleanup above failed.
            EventLogger.WriteEventLog(MessageType.Debug, MessageConstant.EventSourceFir, "FuelInjectorReset Unloaded");
        }

        event EventHandler<FeatureStatusUpdatedEventArgs> IFuelInjectorResetEvents.FeatureStatusUpdated
        {
            [ExcludeFromCodeCoverage]
            add
            {
                _featureStatusUpdated += value;
            }
            [ExcludeFromCodeCoverage]
            remove
            {
                _featureStatusUpdated -= value;
            }
        }

        internal void AddResetStatusHandler(EventHandler<ResetStatusEventArgs> value)
        {
            _resetStatusUpdated += value;
        }

        internal void RemoveResetStatusHandler(EventHandler<ResetStatusEventArgs> value)
        {
            _resetStatusUpdated -= value;
        }

        FeatureSupportedStatus IFuelInjectorResetHelper.IsFeatureSupported()
        {
            // Starts from the Updating value; each path below overwrites both fields.
            var featureSupported = FeatureSupportedStatus.Updating;

            // Without an ECM, a data service or at least one selected SAID, returns unsupported
            // with InvalidApplicationState.
            if (this.ECMObject == null || this._dataService == null || this.SelectedSAIDs == null || this.SelectedSAIDs.Length <= 0)
            {
                featureSupported.IsSupported = false;
                featureSupported.StatusCode = FuelInjectorResetConstants.InvalidApplicationState;
                return featureSupported;
            }

            //Setup logger
            var logger = ECMObject.GetLoggerService();

            // For NAE devices, the value returned by ValidOperations is kept and written back
            // after the read; other devices discard it.
            var ValidOps = "";
            //Save selected ops to restore after algorithm completes
            if (SelectedDeviceFlags.IsFlagSet(DeviceType.NAE))
                ValidOps = logger.ValidOperations(ValidOps);
            else
                logger.ValidOperations(ValidOps);

            // Contains the same digits as FuelInjectorResetTokens.InjectorResetEnable.
            var value = logger.ReadParameterValue("IFS:Features.16824632.Capability");

            EventLogger.WriteEventLog(MessageType.Debug, MessageConstant.EventSourceFir, "OutputValue\n\tValue=" + value);

            //Set it back to before capabilites read for NAE
            if (SelectedDeviceFlags.IsFlagSet(DeviceType.NAE))
                logger.ValidOperations(ValidOps);

            // Parses the value as Int32 and pads its binary form to 32 characters, so index 19 is
            // bit 12 counted from the least significant bit. For example, "4096" becomes nineteen
            // zeros followed by "1000000000000", putting '1' at index 19, so the feature is
            // supported. Non-numeric values throw FormatException, which is not caught.
            char[] bits = Convert.ToString(Convert.ToInt32(value, CultureInfo.InvariantCulture), 2).PadLeft(32, "0"[0]).ToCharArray();

            // A set bit yields supported with FeatureIsEnabled; a clear bit yields unsupported
            // with OperationSuccess.
            if (Convert.ToBoolean(Convert.ToInt32(bits[19].ToString(), CultureInfo.CurrentCulture)))
            {
                featureSupported.IsSupported = true;
                featureSupported.StatusCode = FuelInjectorResetConstants.FeatureIsEnabled;
            }
            else
            {
                featureSupported.IsSupported = false;
                featureSupported.StatusCode = FuelInjectorResetConstants.OperationSuccess;
            }

            return featureSupported;
        }

        Thread IFuelInjectorResetHelper.ResetInjectors(List<int> selectedInjectors)
        {
            try
            {
                lock (_monitor)
                {
                    var shell = (IInSiteLoaderShell2)ECMObject.Shell;
                    var service = shell.GetECMDataService();

                    // The thread reads this field when it runs, so it uses the array from the most
                    // recent call. A null list throws here; the exception is logged and null is
                    // returned.
                    _selectedInjectorNumbers = selectedInjectors.ToArray();
                }

                // Returned unstarted: the caller must call Start, and any argument passed to Start
                // is ignored.
                var resetThread = new Thread(ResetMethodInvoke);

                return resetThread;
            }
            catch (Exception)
            {
                if (!EventLogger.IsSourceExist(MessageConstant.EventSourceFir))
                    EventLogger.CreateNewEventSource(MessageConstant.EventSourceFir);

                EventLogger.WriteEventLog(MessageType.Error, MessageConstant.EventSourceFir, ResourceSpecialFeatures.CNLError_InitializationError);
                return null;
            }
        }

        private void OnFeatureStatusUpdated(InjectorResetStatus status, int injectorNumber)
        {
            // Handlers run synchronously on the calling thread, which is also passed as sender;
            // during a reset, that is the worker thread.
            FeatureStatusUpdated?.Invoke(Thread.CurrentThread, new FeatureStatusUpdatedEventArgs(status, injectorNumber));
        }

        private void OnResetStatusUpdated(ResetStatusInfo statusInfo)
        {
            _resetStatusUpdated?.Invoke(Thread.CurrentThread, new ResetStatusEventArgs(statusInfo));
        }

        private void OnInjectorNumberUpdated(int injectorNumber)
        {
            // Takes the 1-based injector number as selected, not its channel position.
            OnFeatureStatusUpdated(InjectorResetStatus.CurrentInjectorFiring, injectorNumber);
        }
    }
}
