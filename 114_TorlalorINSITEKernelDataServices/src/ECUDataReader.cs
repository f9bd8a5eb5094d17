using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// Reads the parameters of the ECUs of one connection through the communication layer's
    /// reader, in the connection's protocol, and makes parameter objects of the values. The Get
    /// forms give the parameter last read when there is one and read only the others.
    /// </summary>
    internal class ECUDataReader
    {
        private IConnection _connection;
        private IReader _reader;
        private DependencyEvaluator _dependencyEvaluator;
        private NonStandardEntityEvaluator _nonStandardEntityEvaluator;
        private ParameterFactory _parameterFactory;
        private volatile bool _groupReadCancelled;

        public ECUDataReader(IConnection connection, IReader reader, DependencyEvaluator dependencyEvaluator, NonStandardEntityEvaluator nonStandardEntityEvaluator, ParameterFactory parameterFactory)
        {
            _connection = connection;
            _reader = reader;
            _dependencyEvaluator = dependencyEvaluator;
            _nonStandardEntityEvaluator = nonStandardEntityEvaluator;
            _parameterFactory = parameterFactory;
        }

        /// <summary>
        /// The parameter as the ECU gives it now; an unread one carries the reason in
        /// LastReadStatus (ErrorFromECU for a parameter the ECU does not know).
        /// </summary>
        public IParameter ReadParameter(int sourceAddress, int parameterId)
        {
            IParameterValue value = _reader.GetParameterValue(parameterId, sourceAddress, ParameterFactory.GetProtocol(_connection));
            Parameter parameter = _parameterFactory.CreateParameter(sourceAddress, parameterId, value);
            // The limits as the dependency evaluation gives them (nothing set them before).
            IDependencyDefinitionProvider provider = _dependencyEvaluator.Provider;
            IParameterValue lower = provider == null ? null : provider.GetLowerLimit(sourceAddress, parameterId);
            IParameterValue upper = provider == null ? null : provider.GetUpperLimit(sourceAddress, parameterId);
            parameter.MinDisplayValue = lower == null ? null : lower.ValueAs<string>();
            parameter.MaxDisplayValue = upper == null ? null : upper.ValueAs<string>();
            return parameter;
        }

        public IParameter GetParameter(int sourceAddress, int parameterId)
        {
            IParameter parameter = _parameterFactory.GetParameter(sourceAddress, parameterId);
            return parameter ?? ReadParameter(sourceAddress, parameterId);
        }

        /// <summary>
        /// Reads the group's parameters in one request, in the group's order. With checkDependency
        /// a parameter whose read is blocked by its dependencies is not read: it comes back with
        /// ParameterReadBlocked. Progress is reported in percent while the values are taken.
        /// </summary>
        public IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, Action<int> reportProgress, bool checkDependency)
        {
            _groupReadCancelled = false;
            Group group = _parameterFactory.CreateGroup(groupForRead.Id);
            List<int> blocked = checkDependency ? groupForRead.Where(id => _dependencyEvaluator.IsReadBlocked(sourceAddress, id)).ToList() : new List<int>();
            List<object> toRead = groupForRead.Where(id => !blocked.Contains(id)).Cast<object>().ToList();

            IEnumerable<object> unreadParameters;
            IParameterValues values = toRead.Count == 0 ? new ParameterValues() : _reader.GetParameterValues(toRead, sourceAddress, ParameterFactory.GetProtocol(_connection), out unreadParameters);

            int next = 0;
            for (int i = 0; i < groupForRead.Count; i++)
            {
                if (_groupReadCancelled)
                {
                    throw new ECMServicesException(ECMServicesErrorCodes.GroupReadCancelled);
                }

                int parameterId = groupForRead[i];
                IParameterValue value = blocked.Contains(parameterId)
                    ? new ParameterValue(parameterId, null, ECMServicesAPI.ParameterValueType.Unknown, ECMServicesErrorCodes.ParameterReadBlocked)
                    : values[next++];
                group.Add(_parameterFactory.CreateParameter(sourceAddress, parameterId, value));
                if (reportProgress != null)
                {
                    reportProgress((i + 1) * 100 / groupForRead.Count);
                }
            }
            return group;
        }

        public IGroup GetGroup(int sourceAddress, IParameterGroup groupForRead, bool checkDependency)
        {
            Group group = _parameterFactory.CreateGroup(groupForRead.Id);
            foreach (int parameterId in groupForRead)
            {
                if (checkDependency && _dependencyEvaluator.IsReadBlocked(sourceAddress, parameterId))
                {
                    group.Add(_parameterFactory.CreateParameter(sourceAddress, parameterId,
                        new ParameterValue(parameterId, null, ECMServicesAPI.ParameterValueType.Unknown, ECMServicesErrorCodes.ParameterReadBlocked)));
                }
                else
                {
                    group.Add(GetParameter(sourceAddress, parameterId));
                }
            }
            return group;
        }

        /// <summary>
        /// Stops a group read that is taking its values; it then throws GroupReadCancelled.
        /// </summary>
        public void CancelGroupRead()
        {
            _groupReadCancelled = true;
        }

        public IArray ReadArray(int sourceAddress, int arrayId)
        {
            throw ArraysNotSupported();
        }

        public IArray GetArray(int sourceAddress, int arrayId)
        {
            throw ArraysNotSupported();
        }

        public IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds)
        {
            throw ArraysNotSupported();
        }

        public IList<IArray> GetArrays(int sourceAddress, IList<int> arrayIds)
        {
            throw ArraysNotSupported();
        }

        public ITable Read2DParameter(int sourceAddress, int parameterId)
        {
            throw ArraysNotSupported();
        }

        public ITable Get2DParameter(int sourceAddress, int parameterId)
        {
            throw ArraysNotSupported();
        }

        /// <summary>Cancels what this reader still has queued.</summary>
        public void Dispose()
        {
            _reader.CancelAllAsyncRequests();
        }

        /// <summary>
        /// Arrays and tables are made by DataDefinitions.Array and Table, which are not in the
        /// build (see build/Torlalor.csproj).
        /// </summary>
        private static NotSupportedException ArraysNotSupported()
        {
            return new NotSupportedException("Arrays and 2D parameters are not read by the GTIS4.5 data services.");
        }
    }
}
