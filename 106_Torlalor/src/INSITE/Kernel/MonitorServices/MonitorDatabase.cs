using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>Access to the values of a logged parameter.</summary>
    internal interface IEvaluatorParameterValueAccess
    {
        int ParameterId { get; }

        int SourceAddress { get; }
    }

    internal interface IParameterValueAccess : IEvaluatorParameterValueAccess
    {
    }

    /// <summary>A datalink of the ECM: where its data stream starts.</summary>
    internal interface IDataLink
    {
        int DatastreamStartAddress { get; }
    }

    internal interface IECMProtocol
    {
        IDataLink GetDataLinkFromCommAddress(int commAddress);
    }

    internal interface IECMDatabase
    {
        IECMProtocol DefaultProtocol { get; }

        int GetECMParameterId(int parameterId);
    }

    /// <summary>The logged parameters, their properties and their values.</summary>
    internal interface IECMDatabaseReadOnly
    {
        IECMDatabase ECMDatabase { get; }

        string GetProperty(int parameterId, string propertyName);

        object GetECMParameterValueAccess(int parameterId, int connectionId);

        IParameter GetECMParameter(int parameterId);
    }

    internal interface IDefaultCommunicationAddressCache
    {
        int GetDefaultCommAddress(IEvaluatorParameterValueAccess access);

        /// <summary>The index-th parameter that carries the same data as the parameter; -1 after the last.</summary>
        int GetRedundantParameterID(int connectionId, int parameterId, int index);
    }

    internal interface IECUParameters
    {
        IECMDatabaseReadOnly Databases(int index);
    }

    internal static class ECMStorageDatabaseHelper
    {
        /// <summary>The value of the parameter stored at or before the time (Empty when none).</summary>
        public static KeyValuePair<DateTime, IParameterValue> GetParameterValueByTimestamp(MonitorDatabase storage, IParameterValueAccess access, DateTime timestamp)
        {
            IParameterValue value = access == null ? null : storage.Load(access.ParameterId);
            if (value == null || value.TimeStamp > timestamp)
            {
                value = ParameterValue.Empty;
            }
            return new KeyValuePair<DateTime, IParameterValue>(value.TimeStamp, value);
        }
    }

    /// <summary>
    /// A monitor's values as its logger reads them: the last value of each parameter with the
    /// source address it came from. It keeps no further properties of the parameters, no datalink
    /// table and no redundant parameters.
    /// </summary>
    internal class MonitorDatabase : IECMDatabaseReadOnly, IECMDatabase, IECMProtocol, IDefaultCommunicationAddressCache, IECUParameters
    {
        private readonly Monitor m_monitor;
        private readonly Dictionary<int, IParameterValue> m_values = new Dictionary<int, IParameterValue>();

        public MonitorDatabase(Monitor monitor)
        {
            m_monitor = monitor;
        }

        public void Store(int parameterId, IParameterValue value)
        {
            lock (m_values)
            {
                m_values[parameterId] = value;
            }
        }

        public IParameterValue Load(int parameterId)
        {
            lock (m_values)
            {
                IParameterValue value;
                m_values.TryGetValue(parameterId, out value);
                return value;
            }
        }

        public IECMDatabase ECMDatabase
        {
            get { return this; }
        }

        public IECMProtocol DefaultProtocol
        {
            get { return this; }
        }

        public IECMDatabaseReadOnly Databases(int index)
        {
            return this;
        }

        public string GetProperty(int parameterId, string propertyName)
        {
            return null;
        }

        public object GetECMParameterValueAccess(int parameterId, int connectionId)
        {
            IParameterValue value = Load(parameterId);
            return value == null ? null : new ValueAccess(parameterId, value.SourceAddress);
        }

        public IParameter GetECMParameter(int parameterId)
        {
            IParameterValue value = Load(parameterId);
            return value == null ? null : Utilities.ParameterFactory.GetParameter(m_monitor.ConnectionId, value.SourceAddress, parameterId);
        }

        public int GetECMParameterId(int parameterId)
        {
            return parameterId;
        }

        public IDataLink GetDataLinkFromCommAddress(int commAddress)
        {
            return null;
        }

        public int GetDefaultCommAddress(IEvaluatorParameterValueAccess access)
        {
            return access == null ? 0 : access.SourceAddress;
        }

        public int GetRedundantParameterID(int connectionId, int parameterId, int index)
        {
            return -1;
        }

        private class ValueAccess : IParameterValueAccess
        {
            public ValueAccess(int parameterId, int sourceAddress)
            {
                ParameterId = parameterId;
                SourceAddress = sourceAddress;
            }

            public int ParameterId { get; private set; }

            public int SourceAddress { get; private set; }
        }
    }

    /// <summary>A value given as text (a value read, or an event marker's id).</summary>
    internal class SimpleParameterValue : ParameterValue
    {
        public SimpleParameterValue(string value) : base(null, value, ParameterValueType.String)
        {
        }
    }

    internal static class MyConvert
    {
        /// <summary>The value as a number; NaN when it is none.</summary>
        public static double ToDouble(object value)
        {
            double result;
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : double.NaN;
        }
    }
}
