/*
 * Holds the ECM-side state of the table-reset page, with its ECMPropertyPageHelper base tying it
 * to one ECM. Init sets it up in a fixed order: base setup, the injected string table,
 * connection-interrupt notification, the feature name, then the monitor manager, after which
 * monitoring starts. UnLoad undoes this: it stops monitoring, drops interrupt notification,
 * detaches and disposes the monitor manager and the marshal, and removes every subscriber of its
 * three events. Failures reach listeners such as the presenter as integer codes through
 * ErrorOccurredInOperation.
 */
using Torlalor.INSITE.CNL.Monitors;
using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.SpecialFeatures;
using ADDINFACTORYAPILib;
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;


namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    [Guid("49F3E611-E54B-4B5B-828F-CD07F4C1D9AE")]
    [ProgId("Torlalor.FuelOrTimingSystemTableResetModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class FuelOrTimingSystemTableResetModel : ECMPropertyPageHelper, IFuelOrTimingSystemTableResetModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        #region Fields

        private IMonitorManager monitorManager;

        /// <summary>
        /// Backing delegate for ErrorOccurredInOperation, exposed through explicit add and remove
        /// accessors so UnLoad can empty it.
        /// </summary>
        private EventHandler<RunOperationEventArgs> errorOccurredInOperation;
        private EventHandler performCompleted;
        private EventHandler<MonitorUpdatedEventArgs> monitorUpdated;

        private object lockObject = new object();
        private bool isResetActive = false;
        private object 
            resources = null;
        private string featureName;
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService englishResources;

        #endregion //Fields

        #region Constructors
        public FuelOrTimingSystemTableResetModel()
        {
        }
        #endregion //Constructors

        #region Events

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add { errorOccurredInOperation += value; }
            remove { if (errorOccurredInOperation != null) errorOccurredInOperation -= value; }
        }

        #endregion //Events    

        #region Methods

        private void OnErrorOccurredInOperation(Int32 error)
        {
            // Copying the delegate first means the null check and the call see the same list, even
            // if a subscriber detaches in between.
            EventHandler<RunOperationEventArgs> handler = errorOccurredInOperation;
            if (handler != null) handler(this, new RunOperationEventArgs(error));
        }

        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            resources = SFAPI.GetParameter((int)ECMPropertyPageHelper.InjectedParameters.StringTableParameter);
            // Registers this object for connection-lost callbacks; UnLoad must unregister it, or
            // the worker keeps calling a model that has been unloaded.
            ConManCommEvents_Worker.RegisterInterruptNotify(this);
            featureName = SFAPI.GetSoftwareFeatureName();

            // The monitor manager of the feature's ECM: the helper's, over the kernel's monitor
            // service of the connection, which the helper gives back when it unloads.
            monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), CNL.Factory.SubSystemIDs.MonitorManager, new Version(1, 0), true);
            // The page shows the feature status the ECM reports from the start.
            StartMonitoring();
        }

        protected override void UnLoad()
        {
            base.UnLoad();

            StopMonitoring();

            ConManCommEvents_Worker.UnRegisterInterruptNotify(this);

            if (monitorManager != null)
            {
                // Detaching before Dispose stops the manager from calling back into a model that
                // is being torn down.
                monitorManager.DataChanged -= MonitorDataChangedEvent;

                monitorManager.Dispose();
                monitorManager = null;
            }

            if (marshal != null)
            {
                marshal.Dispose();
                marshal = null;
            }

            englishResources = null;
            featureName = null;

            // Removing each delegate in the invocation list leaves the field null, so no presenter
            // stays referenced or called after unload; the same is done for the other two events
            // below.
            if (errorOccurredInOperation != null)
            {
                foreach (Delegate handler in errorOccurredInOperation.GetInvocationList())
                {
                    errorOccurredInOperation -= (EventHandler<RunOperationEventArgs>)handler;
                }
            }

            if (performCompleted != null)
            {
                foreach (Delegate handler in performCompleted.GetInvocationList())
                {
                    performCompleted -= (EventHandler)handler;
                }
            }

            if (monitorUpdated != null)
            {
                foreach (Delegate handler in monitorUpdated.GetInvocationList())
                {
                    monitorUpdated -= (EventHandler<MonitorUpdatedEventArgs>)handler;
                }
            }

        }
        #endregion //Methods

    }
}
