using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;

namespace Torlalor.JALNOTEC.SystemMonitors
{
    /// <summary>
    /// COM clients create this class through the ProgId and Guid; with ClassInterfaceType.None only
    /// IFeaturesModel is exposed to them.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.FeaturesModel.1")]
    [Guid("8EA2B175-BD2A-44CE-A808-2DA0844F73BB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        private EventHandler<ErrorOccurredEventArgs> errorOccurred;
        private object syncRoot;
        private EventHandler<MonitorUpdatedEventArgs> monitorUpdated;
        private IMetadataServices metadataService;
        private List<int> moduleIds;
        private Dictionary<int, Dictionary<string, int>> supportedParameters;
        private List<string[]> monitorValues;
        private IECUDataService currentEcu;
        private IECMServices ecmServices;
        private IMonitorService monitorService;
        private Dictionary<int, IECUDataService> ecuDataServices;
        private Dictionary<int, int> parameterCounts;
        private ITorlalorECUs connectedEcus;
        private int ecuIndex;

        public FeaturesModel()
        {
            
        }
        public void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            // Adding or removing a handler does nothing and no handler is stored, so a subscriber
            // to ErrorOccurred is never called.
            add { }
            remove { }
        }

        private void OnErrorOccurred(FeatureError error)
        {
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            // Handlers are dropped here as well, so MonitorUpdated never fires, even after
            // StartMonitoring.
            add { }
            remove { }
        }

        private void OnMonitorUpdated(int tisId, int[] param)
        {
        }

        private void OnMonitorUpdated(int tisId, int param)
        {
        }

        private void OnMonitorUpdated(int tisId, int[] param, string[] value)
        {
        }

        protected override void Init(string regKeyPath)
        {
        }

        private void LoadServices()
        {
        }

        protected override void UnLoad()
        {
        }

        private void FillSupportedTisIds(List<int> tisIdList)
        {
        }
        
        private void SubscribeMonitors()
        {
        }

        private void ReadEnabledTisIds() { }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Always null whatever parameterId is, including null or empty.
            return (ParameterDisplayInfo)null;
        }

        public IParameter GetParameterDisplayValue(int parameterId)
        {
            // Always null, so the caller must handle a missing IParameter.
            return (IParameter)null;
        }

        public string GetParameterRawValue(int parameterId)
        {
            // Null, not an empty string, for every parameterId.
            return (string)null;
        }

        /// <summary>
        /// The passed list is left unchanged; nothing is added or removed.
        /// </summary>
        public void GetSupportedEnabledTISAndParam(List<int> tisIdList)
        {
        }

        public void StartMonitoring()
        {
        }

        public bool IsTISSupported(int lTisId)
        {
            // Every TIS id counts as supported, including zero, negative and unknown ids, because
            // no lookup is made.
            bool flag = true;
            return flag;
        }
        
        public Dictionary<int, Dictionary<string, int>> SupportedMonitorParametersList
        {
            get
            {
                // Callers get null, not an empty dictionary, so they must check before
                // enumerating.
                return (Dictionary<int, Dictionary<string, int>>)null;
            }
        }
        
        public List<int> SupportedAndEnabledTISIdList
        {
            get
            {
                // Also null rather than an empty list, and GetSupportedEnabledTISAndParam never
                // fills it.
                return (List<int>)null;
            }
        }

        private void OnMonitorSummaryChanged(object sender, DisplayValueUpdatedEventArgs e)
        {
        }
        private void ReportMessage(string lcMessage, string lcDescription) { }
    }
}
