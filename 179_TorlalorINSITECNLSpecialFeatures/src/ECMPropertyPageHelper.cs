using Torlalor.INSITE.CNL.Factory;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The logic half of a feature page. The host gives it the kernel and the connection and ECU
    /// the feature works on; it hands the feature the kernel's services for them (the ECU data
    /// service to read and write parameters and run operations, a monitor manager over the
    /// kernel's monitor service), logs the feature's operations and errors and asks the user.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ECMPropertyPageHelper : IECMPropertyPageHelper
    {
        private IECMServices ecmServices;
        private int connectionId;
        private int moduleId;
        private IECUDataService dataService;
        private IConnection connection;
        private bool connectionEnded;
        private IMonitorService monitorService;
        private IMonitorManager monitorManager;
        private readonly OperationLog eventLog = new OperationLog();

        public ECMPropertyPageHelper()
        {
        }

        /// <summary>
        /// The kernel the host gave the helper.
        /// </summary>
        public IECMServices ECMServices
        {
            get { return ecmServices; }
        }

        /// <summary>
        /// The kernel's data service for the feature's ECU on its connection; made on first use
        /// once the connection is open, null before, and made again once the connection that ended
        /// is open again (a data service reads only on the connection it was made on).
        /// </summary>
        public IECUDataService Services
        {
            get
            {
                if ((dataService == null || connectionEnded) && IsConnected)
                {
                    if (dataService != null)
                    {
                        ecmServices.GetDataServices(connectionId).Remove(dataService.Id);
                    }
                    connectionEnded = false;
                    dataService = ecmServices.GetDataServices(connectionId).AddECUDataService(connectionId);
                    if (dataService != null)
                    {
                        dataService.ECUId = moduleId;
                    }
                }
                return dataService;
            }
        }

        public int ConnectionId
        {
            get { return connectionId; }
        }

        /// <summary>
        /// The id of the ECU the feature works on.
        /// </summary>
        public int ModuleId
        {
            get { return moduleId; }
        }

        /// <summary>
        /// The registry key of the feature's settings.
        /// </summary>
        protected string RegistryKeyPath { get; set; }

        /// <summary>
        /// The log of the operations the feature performs.
        /// </summary>
        protected OperationLog EventLog
        {
            get { return eventLog; }
        }

        #region IECMPropertyPageHelper

        void IECMPropertyPageHelper.SetKernel(string registryPath, object kernel, string bstrConnectionId, int moduleID)
        {
            connectionId = int.Parse(bstrConnectionId, CultureInfo.InvariantCulture);
            moduleId = moduleID;
            ecmServices = kernel as IECMServices;
            RegistryKeyPath = registryPath;
            connection = ecmServices == null ? null : ecmServices.Connections.Get(connectionId);
            if (connection != null)
            {
                connection.ConnectionStatusChanged += OnConnectionStatusChanged;
            }
        }

        void IECMPropertyPageHelper.Init(string regKeyPath)
        {
            RegistryKeyPath = regKeyPath;
            Init(regKeyPath);
        }

        void IECMPropertyPageHelper.UnLoad()
        {
            // The override still has the services; they are given back to the kernel after it, and
            // the helper lets go of the kernel.
            UnLoad();
            ReleaseServices();
            if (connection != null)
            {
                connection.ConnectionStatusChanged -= OnConnectionStatusChanged;
            }
            ecmServices = null;
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Called once the helper has its kernel; the feature fetches its services here.
        /// </summary>
        protected virtual void Init(string regKeyPath)
        {
        }

        /// <summary>
        /// Called before the feature closes.
        /// </summary>
        protected virtual void UnLoad()
        {
        }

        /// <summary>
        /// Asks the user and returns the answer.
        /// </summary>
        protected virtual MessageResult ShowMessageBox(string text, MessageButtons buttons, MessageDefaultButton defaultButton)
        {
            DialogResult result = System.Windows.Forms.MessageBox.Show(text, Application.ProductName,
                buttons == MessageButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                buttons == MessageButtons.YesNo ? MessageBoxIcon.Question : MessageBoxIcon.Information,
                defaultButton == MessageDefaultButton.Second ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    return MessageResult.Yes;
                case DialogResult.No:
                    return MessageResult.No;
                default:
                    return MessageResult.OK;
            }
        }

        #endregion

        /// <summary>
        /// Tells the user something.
        /// </summary>
        protected MessageResult ShowMessageBox(string text)
        {
            return ShowMessageBox(text, MessageButtons.OK, MessageDefaultButton.First);
        }

        /// <summary>
        /// One of the kernel's services for the feature's connection and ECU, if it is of the type
        /// asked for. A required one that is missing (no kernel, the connection not open) throws.
        /// </summary>
        /// <param name="type">The interface the caller will use.</param>
        /// <param name="subSystemId">Which service.</param>
        /// <param name="version">The version of the interface the caller was built against (named when it is missing).</param>
        /// <param name="required">Whether a missing service is an error.</param>
        protected object GetSubSystem(Type type, SubSystemIDs subSystemId, Version version, bool required)
        {
            object subSystem = null;
            switch (subSystemId)
            {
                case SubSystemIDs.ECMServices:
                    subSystem = ecmServices;
                    break;
                case SubSystemIDs.DataService:
                    subSystem = Services;
                    break;
                case SubSystemIDs.MonitorManager:
                    subSystem = GetMonitorManager();
                    break;
            }
            if (subSystem != null && !type.IsInstanceOfType(subSystem))
            {
                subSystem = null;
            }
            if (subSystem == null && required)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "The sub-system {0} ({1} {2}) is not available on connection {3}.", subSystemId, type.Name, version, connectionId));
            }
            return subSystem;
        }

        /// <summary>
        /// Writes an error the feature caught to the log.
        /// </summary>
        protected void HandleException(Exception ex)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + ex);
        }

        private bool IsConnected
        {
            get
            {
                IConnection connection = ecmServices == null ? null : ecmServices.Connections.Get(connectionId);
                return connection != null && connection.IsConnected;
            }
        }

        private void OnConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            connectionEnded |= e.Status == ConnectionStatus.ConnectionTerminated;
        }

        private IMonitorManager GetMonitorManager()
        {
            if (monitorManager == null && IsConnected)
            {
                monitorService = ecmServices.MonitorServices.Add(connectionId);
                monitorManager = new MonitorManager(monitorService, moduleId);
            }
            return monitorManager;
        }

        private void ReleaseServices()
        {
            IDisposable disposable = monitorManager as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            monitorManager = null;
            if (monitorService != null)
            {
                if (monitorService.IsActive)
                {
                    monitorService.StopMonitoring();
                }
                ecmServices.MonitorServices.Remove(monitorService.Id);
                monitorService = null;
            }
            if (dataService != null)
            {
                ecmServices.GetDataServices(connectionId).Remove(dataService.Id);
                dataService = null;
            }
        }
    }
}
