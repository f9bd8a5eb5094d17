using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.SpecialFeatures.Views;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The helper of the fuel injector life cycle page: reads a module's information from the ECM
    /// as one group through the helper's data service, with each value's unit and label from the
    /// metadata, and sets the ECM's data acquisition rate.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.FuelInjectorLifeCycleMonitorModel.1")]
    [Guid("B57EBA13-87B8-424A-8D1A-A228C0303545")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, IModuleInformation
    {
        private IECUDataService dataService;

        private bool daqChangeEnabled = true;

        private IArray information;

        /// <summary>
        /// The errors reported since the view was initialized: each is shown once.
        /// </summary>
        private readonly HashSet<string> reportedErrors = new HashSet<string>();

        public event EventHandler<InitArgs> Initialized;

        public event EventHandler<ModelArgs> ModuleListChanged;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Parameterless, so the host can create it by its ProgId.
        /// </summary>
        public FeatureModel()
        {
        }

        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
        }

        public IModuleInformation ModuleInformation
        {
            get { return this; }
        }

        public void InitializeFeature()
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            Initialized?.Invoke(this, new InitArgs(ConnectionId, connection.ConnectionType.ToString(), connection.Name));
        }

        /// <summary>
        /// Hands the module information read so far to the page once the caller's work is done:
        /// raised by a timer of the caller's (the page's) thread. The page shows one view type.
        /// </summary>
        public void eCMViewInitialized(string adapterId, string dataLinkId, eFeatureViewType viewType, int connectionId)
        {
            var ready = new System.Windows.Forms.Timer { Interval = 1 };
            ready.Tick += (sender, e) =>
            {
                ready.Dispose();
                ModuleListChanged?.Invoke(this, new ModelArgs(information, null));
            };
            ready.Start();
        }

        public void eCMViewUnInitialized()
        {
            information = null;
            reportedErrors.Clear();
        }

        public void dAQChangeInitiated(int rate)
        {
            if (!daqChangeEnabled)
            {
                return;
            }
            try
            {
                dataService.WriteParameter(FeatureTokens.DAQRate, rate, false, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseErrorOccurred((int)eErrorCodes.EC_WRITEFAILED, string.Format(CultureInfo.CurrentCulture, GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("DAQRateNotSet"), rate));
            }
        }

        public void dAQChangeEnabled(bool enabled)
        {
            daqChangeEnabled = enabled;
        }

        /// <summary>
        /// A module parameter the ECM does not give is kept without a value; none given is
        /// reported as no data, some missing as the calibration lacking parameters (-1).
        /// </summary>
        public IArray GetGroup(ushort moduleId, ushort[] parameters, string connectionId)
        {
            int connection = string.IsNullOrEmpty(connectionId) ? ConnectionId : int.Parse(connectionId, CultureInfo.InvariantCulture);
            IECU ecu = ECMServices.Connections.Get(connection).Systems[0].GetECU(ModuleId);
            var commands = new List<int>();
            foreach (ushort param in parameters)
            {
                commands.Add(FeatureTokens.GetCommand(moduleId, param));
            }

            var values = new Dictionary<int, IParameter>();
            if (commands.Count > 0)
            {
                try
                {
                    foreach (IParameter parameter in dataService.ReadGroup(new ParameterGroup(moduleId, commands)))
                    {
                        if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                        {
                            values[parameter.Id] = parameter;
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }

            var array = new InformationArray();
            var lacking = new List<string>();
            for (int index = 0; index < parameters.Length; index++)
            {
                int command = commands[index];
                string label = ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(command, ecu == null ? 0 : ecu.ECUType);
                IParameter value;
                if (values.TryGetValue(command, out value))
                {
                    array.Add(parameters[index], command, value.DisplayValue, ECMServices.MetadataServices.GetUnitShortNameInEnglish(value.UnitId), label);
                }
                else
                {
                    array.Add(parameters[index], command, null, null, label);
                    lacking.Add(label);
                }
            }

            if (values.Count == 0)
            {
                RaiseErrorOccurred((int)eErrorCodes.EC_NODATASUPLIED, string.Format(CultureInfo.CurrentCulture, GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("NoData"), moduleId));
            }
            else if (lacking.Count > 0)
            {
                RaiseErrorOccurred(-1, string.Format(CultureInfo.CurrentCulture, GlobalObjects.CommonLocalizedStringProvider.GetLocalizedString("CalibrationLackingParameters"), string.Join(", ", lacking)));
            }
            information = array;
            return array;
        }

        private void RaiseErrorOccurred(int errorId, string description)
        {
            if (reportedErrors.Add(errorId + description))
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(errorId, description));
            }
        }
    }
}
