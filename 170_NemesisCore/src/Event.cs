using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NemesisCore
{
    /// <summary>
    /// What triggers a response task: a kind of request, with the ids, address or bytes it must
    /// carry.
    /// </summary>
    [Serializable]
    public abstract class Event
    {
        [NonSerialized]
        private DataManager dataManager;

        protected Event(DataManager dataManager)
        {
            this.dataManager = dataManager;
        }

        /// <summary>The parameter table of the simulated device the event belongs to.</summary>
        public DataManager DataManager
        {
            get { return dataManager; }
            internal set { dataManager = value; }
        }

        public virtual string DisplayName
        {
            get { return GetType().Name; }
        }

        /// <summary>True when the request triggers this event.</summary>
        internal abstract bool IsTriggeredBy(CallbackData request);

        internal static string HexList(IEnumerable<uint> ids)
        {
            return string.Join(", ", ids.Select(id => "0x" + id.ToString("X8", CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// Fires when the simulation starts; a request never triggers it.
    /// </summary>
    [Serializable]
    public class StartEvent : Event
    {
        public StartEvent() : base(null)
        {
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            return false;
        }
    }

    /// <summary>
    /// A read of all the listed parameters. A listed value other than null is a condition: the
    /// parameter must hold that value when the read comes.
    /// </summary>
    [Serializable]
    public class ReadByIdEvent : Event
    {
        public ReadByIdEvent(DataManager dataManager, Dictionary<uint, object> paramList) : base(dataManager)
        {
            ParamList = paramList ?? new Dictionary<uint, object>();
        }

        public Dictionary<uint, object> ParamList { get; set; }

        public override string DisplayName
        {
            get { return "ReadByIdEvent " + HexList(ParamList.Keys); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            if (request.Type != CallbackData.RequestTypes.Read && request.Type != CallbackData.RequestTypes.ReadPeriodic)
            {
                return false;
            }
            foreach (var parameter in ParamList)
            {
                if (!request.IdList.Contains(parameter.Key))
                {
                    return false;
                }
                if (parameter.Value != null && CurrentValue(parameter.Key) != Convert.ToString(parameter.Value, CultureInfo.InvariantCulture))
                {
                    return false;
                }
            }
            return ParamList.Count > 0;
        }

        private string CurrentValue(uint parameterId)
        {
            try
            {
                return DataManager == null ? null : DataManager.GetStringParameterValue(parameterId);
            }
            catch (NemesisException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// A write of all the listed parameters; a listed value that is not empty must be the value
    /// written.
    /// </summary>
    [Serializable]
    public class WriteByIdEvent : Event
    {
        public WriteByIdEvent(DataManager dataManager, Dictionary<uint, string> paramList) : base(dataManager)
        {
            ParamList = paramList ?? new Dictionary<uint, string>();
        }

        public Dictionary<uint, string> ParamList { get; set; }

        public override string DisplayName
        {
            get { return "WriteByIdEvent " + HexList(ParamList.Keys); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            if (request.Type != CallbackData.RequestTypes.Write)
            {
                return false;
            }
            foreach (var parameter in ParamList)
            {
                string written;
                if (!request.IdList.Contains(parameter.Key))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(parameter.Value) && (!request.Values.TryGetValue(parameter.Key, out written) || written != parameter.Value))
                {
                    return false;
                }
            }
            return ParamList.Count > 0;
        }
    }

    /// <summary>
    /// A read of memory at an address, of a length.
    /// </summary>
    [Serializable]
    public class ReadByAddrEvent : Event
    {
        public ReadByAddrEvent(DataManager dataManager, uint address, byte addressSize, uint length, byte lengthSize) : base(dataManager)
        {
            Address = address;
            AddressSize = addressSize;
            Length = length;
            LengthSize = lengthSize;
        }

        public uint Address { get; set; }

        public byte AddressSize { get; set; }

        public uint Length { get; set; }

        public byte LengthSize { get; set; }

        public override string DisplayName
        {
            get { return "ReadByAddrEvent 0x" + Address.ToString("X", CultureInfo.InvariantCulture); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.ReadByAddress && request.Address == Address && request.Length == Length;
        }
    }

    /// <summary>
    /// A write of memory at an address; data that is not empty must be the data written.
    /// </summary>
    [Serializable]
    public class WriteByAddrEvent : Event
    {
        public WriteByAddrEvent(DataManager dataManager, uint address, byte addressSize, byte lengthSize, byte[] data) : base(dataManager)
        {
            Address = address;
            AddressSize = addressSize;
            LengthSize = lengthSize;
            Data = data ?? new byte[0];
            Length = (uint)Data.Length;
        }

        public uint Address { get; set; }

        public byte AddressSize { get; set; }

        public uint Length { get; set; }

        public byte LengthSize { get; set; }

        public byte[] Data { get; set; }

        public override string DisplayName
        {
            get { return "WriteByAddrEvent 0x" + Address.ToString("X", CultureInfo.InvariantCulture); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.WriteByAddress && request.Address == Address
                && (Data.Length == 0 || (request.Bytes != null && request.Bytes.SequenceEqual(Data)));
        }
    }

    /// <summary>
    /// A request for the memory address of a parameter.
    /// </summary>
    [Serializable]
    public class ReadParamAddrEvent : Event
    {
        public ReadParamAddrEvent(DataManager dataManager, uint paramId) : base(dataManager)
        {
            ParamId = paramId;
        }

        public uint ParamId { get; set; }

        public override string DisplayName
        {
            get { return "ReadParamAddrEvent " + HexList(new[] { ParamId }); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.ReadParamAddress && request.IdList.Contains(ParamId);
        }
    }

    /// <summary>
    /// A service request whose bytes begin with the service id; arguments that are not empty must
    /// be the request's data text.
    /// </summary>
    [Serializable]
    public class ServiceEvent : Event
    {
        public ServiceEvent(DataManager dataManager, byte[] serviceId, string arguments) : base(dataManager)
        {
            ServiceId = serviceId ?? new byte[0];
            Arguments = arguments;
        }

        public byte[] ServiceId { get; set; }

        public string Arguments { get; set; }

        public override string DisplayName
        {
            get { return "ServiceEvent " + BitConverter.ToString(ServiceId); }
        }

        internal override bool IsTriggeredBy(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.Service && request.Bytes != null
                && request.Bytes.Length >= ServiceId.Length && request.Bytes.Take(ServiceId.Length).SequenceEqual(ServiceId)
                && (string.IsNullOrEmpty(Arguments) || Arguments == request.Data as string);
        }
    }
}
