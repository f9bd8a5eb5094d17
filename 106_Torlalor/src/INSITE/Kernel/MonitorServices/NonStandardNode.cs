using System.Collections.Generic;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>Ids of the items of a non-standard (ODX) group.</summary>
    internal enum OdxXmlNonStandardGroupItems
    {
        /// <summary>The node a non-standard group is read from.</summary>
        NODESTART = 0
    }

    /// <summary>
    /// A node of a non-standard group: its keys lead to the nodes and parameters below it.
    /// </summary>
    internal class NonStandardNode
    {
        public NonStandardNode(int id, string name, ICollection<int> keys, IEnumerable<IParameter> parameters)
        {
            Id = id;
            Name = name;
            Keys = keys;
            Parameters = parameters;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public ICollection<int> Keys { get; private set; }

        public IEnumerable<IParameter> Parameters { get; private set; }
    }

    /// <summary>The names of the nodes of non-standard groups.</summary>
    internal static class ParameterDatabase
    {
        /// <summary>Adds the name of each of the group's nodes and parameters; returns how many names there are.</summary>
        public static int GetGroupNames(INonStandardGroup group, Dictionary<int, string> names)
        {
            foreach (IParameter parameter in group.Parameters)
            {
                names[parameter.Id] = parameter.Name;
            }
            return names.Count;
        }
    }

    /// <summary>Reads parameters for the monitored groups, answering on a worker thread.</summary>
    internal static class MultiReadHelper
    {
        /// <summary>Reads the parameter as the parameter factory makes it; false when it cannot be asked for.</summary>
        public static bool GetParameterProperties(int connectionId, IParameter parameter, ReadCompleteDelegate callback)
        {
            return ThreadPool.QueueUserWorkItem(state =>
            {
                IParameter result = Utilities.ParameterFactory.GetParameter(connectionId, parameter.LastSourceAddress, parameter.Id);
                callback(0, result != null, result);
            });
        }
    }

    /// <summary>What the ECM can do with a parameter.</summary>
    internal class EcmHelper
    {
        /// <summary>Whether the ECM gives the parameter's value (it reads without an error).</summary>
        public bool ParameterConversionIsSupported(int connectionId, int sourceAddress, int parameterId)
        {
            object parameterObject;
            var protocol = Utilities.GetProtocolForParameter(connectionId, parameterId, out parameterObject);
            return Utilities.Connector.GetReader(connectionId).GetParameterValue(parameterObject, sourceAddress, protocol).ReadStatus == ECMServicesErrorCodes.NoError;
        }
    }
}
