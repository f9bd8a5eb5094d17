using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.SpecialFeatures;
using KernelApi = Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// The ECM services as the model uses them: a monitor service and an ECU data service that
    /// reads data maps. The model's imports hold no types of these names with these members, so
    /// they are the part's own; they read through the kernel the host gave the helper.
    /// </summary>
    public interface IECMServices
    {
        IMonitorService GetMonitorService();

        /// <summary>
        /// An <see cref="IECUDataService"/>.
        /// </summary>
        object GetECUDataService();
    }

    /// <summary>
    /// Reports the values that the data service reads with the refresh on.
    /// </summary>
    public interface IMonitorService
    {
        event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        /// <summary>
        /// Stops the read: the refresh ends and no further value is reported.
        /// </summary>
        void StopRead();
    }

    /// <summary>
    /// Reads the items of a data map from the ECM.
    /// </summary>
    public interface IECUDataService
    {
        IECUDataMap CreateECUDataMap();

        /// <summary>
        /// Reads the map's items from the given one on. With the refresh on, the monitor service
        /// reports each value, and the map is read again once a second until the refresh or the
        /// read is stopped (one map is refreshed at a time: the last one asked for).
        /// </summary>
        void CopyData(IECUDataMap dataMap, int firstItem, bool refresh);

        /// <summary>
        /// Ends the refresh.
        /// </summary>
        void StopRefresh();
    }

    /// <summary>
    /// The parameters to read, each an item of the data list.
    /// </summary>
    public interface IECUDataMap
    {
        ECUDataList DataList { get; }

        /// <summary>
        /// Adds the parameter, its name and type taken from the metadata.
        /// </summary>
        void Add(int parameterId, int moduleId);

        void Add(int parameterId, int moduleId, int samplingRate, int offset, TriggerType triggerType);
    }

    /// <summary>
    /// When an item is read.
    /// </summary>
    public enum TriggerType
    {
        OnRequest = 0
    }

    /// <summary>
    /// Why a value is reported.
    /// </summary>
    public enum MonitorUpdateReason
    {
        Normal = 0
    }

    /// <summary>
    /// A value read for an item of a map with the refresh on: the parameter's id and its raw
    /// value, an empty string when the ECM could not give it.
    /// </summary>
    public class DisplayValueUpdatedEventArgs : EventArgs
    {
        public DisplayValueUpdatedEventArgs(int itemId, object itemValue)
        {
            ItemId = itemId;
            ItemValue = itemValue;
        }

        public MonitorUpdateReason UpdateReason
        {
            get { return MonitorUpdateReason.Normal; }
        }

        public int ItemId { get; private set; }

        public object ItemValue { get; private set; }
    }

    /// <summary>
    /// One parameter of a data map: its name and type from the metadata, its limits and raw value
    /// as last read (the raw value null when it could not be read).
    /// </summary>
    public class ECUData
    {
        internal ECUData(int parameterId)
        {
            ParameterId = parameterId;
            Name = string.Empty;
            Minimum = string.Empty;
            Maximum = string.Empty;
        }

        public int ParameterId { get; private set; }

        /// <summary>
        /// The size of the item's value in bytes.
        /// </summary>
        public int ItemSize { get; set; }

        public string Name { get; internal set; }

        public KernelApi.ParameterValueType DataType { get; internal set; }

        public double Resolution { get; internal set; }

        public string Minimum { get; internal set; }

        public string Maximum { get; internal set; }

        public object RawValue { get; internal set; }
    }

    /// <summary>
    /// The items of a data map in the order they were added.
    /// </summary>
    public class ECUDataList
    {
        private readonly List<ECUData> items = new List<ECUData>();

        private readonly Dictionary<int, ECUData> reserved = new Dictionary<int, ECUData>();

        internal IList<ECUData> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The item of that parameter id; else the item at that index; else an item kept for that
        /// parameter until it is added (so that its size can be set first): such an item is not
        /// read before it is added.
        /// </summary>
        public ECUData Item(int key)
        {
            ECUData data = items.Find(item => item.ParameterId == key);
            if (data != null)
            {
                return data;
            }
            if (key >= 0 && key < items.Count)
            {
                return items[key];
            }
            if (!reserved.TryGetValue(key, out data))
            {
                data = new ECUData(key);
                reserved.Add(key, data);
            }
            return data;
        }

        internal ECUData Add(int parameterId)
        {
            ECUData data = items.Find(item => item.ParameterId == parameterId);
            if (data == null)
            {
                if (reserved.TryGetValue(parameterId, out data))
                {
                    reserved.Remove(parameterId);
                }
                else
                {
                    data = new ECUData(parameterId);
                }
                items.Add(data);
            }
            return data;
        }
    }

    /// <summary>
    /// Creates the ECM services by their ProgId, over the kernel the host gave the helper.
    /// </summary>
    public class ECMServicesFactory
    {
        private const string ECMServicesProgId = "ECMServicesAPI.ECMServices";

        private readonly ECMPropertyPageHelper helper;

        public ECMServicesFactory(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        /// <summary>
        /// The ECM services; the helper must have its kernel.
        /// </summary>
        public object Create(string progId)
        {
            if (progId != ECMServicesProgId)
            {
                throw new ArgumentException("No class is registered under " + progId + ".", "progId");
            }
            if (helper.ECMServices == null)
            {
                throw new InvalidOperationException("The helper has no kernel.");
            }
            return new HelperECMServices(helper);
        }
    }

    /// <summary>
    /// The ECM services over a helper's kernel: the maps are read through the helper's data
    /// service (its connection and ECU), names and types come from the kernel's metadata.
    /// </summary>
    internal sealed class HelperECMServices : IECMServices, IMonitorService, IECUDataService
    {
        private readonly ECMPropertyPageHelper helper;

        private System.Windows.Forms.Timer refreshTimer;

        private IECUDataMap refreshedMap;

        private int refreshedFirstItem;

        private bool stopped;

        internal HelperECMServices(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        public event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        public IMonitorService GetMonitorService()
        {
            return this;
        }

        public object GetECUDataService()
        {
            return this;
        }

        public IECUDataMap CreateECUDataMap()
        {
            return new ECUDataMap(this);
        }

        public void CopyData(IECUDataMap dataMap, int firstItem, bool refresh)
        {
            if (refresh && !stopped)
            {
                refreshedMap = dataMap;
                refreshedFirstItem = firstItem;
                if (refreshTimer == null)
                {
                    refreshTimer = new System.Windows.Forms.Timer { Interval = 1000 };
                    refreshTimer.Tick += delegate { Read(refreshedMap, refreshedFirstItem, true); };
                }
                refreshTimer.Start();
            }
            Read(dataMap, firstItem, refresh);
        }

        public void StopRefresh()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Dispose();
                refreshTimer = null;
            }
            refreshedMap = null;
        }

        public void StopRead()
        {
            stopped = true;
            StopRefresh();
        }

        /// <summary>
        /// Reads each item from the given one on; with report, the monitor service reports it
        /// (unless the read was stopped meanwhile).
        /// </summary>
        private void Read(IECUDataMap dataMap, int firstItem, bool report)
        {
            if (dataMap == null)
            {
                return;
            }
            IList<ECUData> items = dataMap.DataList.Items;
            for (int index = firstItem; index < items.Count; index++)
            {
                ECUData data = items[index];
                data.RawValue = null;
                try
                {
                    KernelApi.IParameter parameter = helper.Services == null ? null : helper.Services.ReadParameter(data.ParameterId);
                    if (parameter != null && parameter.LastReadStatus == KernelApi.ECMServicesErrorCodes.NoError)
                    {
                        data.RawValue = parameter.RawValue;
                        data.Minimum = parameter.MinDisplayValue;
                        data.Maximum = parameter.MaxDisplayValue;
                    }
                }
                catch (Exception ex)
                {
                    MessageLogger.Logger.Log(MessageLogger.MessageType.Error, "AFTDPFAbsenceHistory: " + ex.Message);
                }
                if (report && !stopped && DisplayValueUpdated != null)
                {
                    DisplayValueUpdated(this, new DisplayValueUpdatedEventArgs(data.ParameterId, data.RawValue ?? string.Empty));
                }
            }
        }

        /// <summary>
        /// Takes the parameter's name and type from the kernel's metadata, for the helper's ECU.
        /// </summary>
        internal void Describe(ECUData data)
        {
            try
            {
                KernelApi.IMetadataServices metadata = helper.ECMServices.MetadataServices;
                int ecuType = helper.ECMServices.Connections.Get(helper.ConnectionId).Systems[0].GetECU(helper.ModuleId).ECUType;
                data.Name = metadata.GetParameterDisplayNameInEnglish(data.ParameterId, ecuType);
                KernelApi.IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, data.ParameterId);
                if (definition != null)
                {
                    data.DataType = definition.ValueType;
                    data.Resolution = definition.Precision;
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Logger.Log(MessageLogger.MessageType.Error, "AFTDPFAbsenceHistory: " + ex.Message);
            }
        }

        private sealed class ECUDataMap : IECUDataMap
        {
            private readonly HelperECMServices services;

            private readonly ECUDataList dataList = new ECUDataList();

            internal ECUDataMap(HelperECMServices services)
            {
                this.services = services;
            }

            public ECUDataList DataList
            {
                get { return dataList; }
            }

            public void Add(int parameterId, int moduleId)
            {
                services.Describe(dataList.Add(parameterId));
            }

            public void Add(int parameterId, int moduleId, int samplingRate, int offset, TriggerType triggerType)
            {
                Add(parameterId, moduleId);
            }
        }
    }
}
