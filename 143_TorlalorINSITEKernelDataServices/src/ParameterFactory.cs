using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// There is no access modifier, so the class is internal and visible only within this assembly.
    /// </summary>
    class ParameterFactory
    {
        /// <summary>
        /// This map is static, so one instance is shared by every factory and keyed by connection
        /// id.
        /// </summary>
        private static Dictionary<int, ParameterFactory> ParameterFactoryMap = new Dictionary<int, ParameterFactory>();

        /// <summary>
        /// These fields are static, so every connection's factory shares them.
        /// </summary>
        private static IConnections _connections;
        private static IParameterDefinitions _iParameterDefinitions;


        private object _synchObj = new object();
        private int _connectionId = 0;
        private DependencyEvaluator _dependencyEvaluator = null;
        /// <summary>
        /// This is a two-level lookup with an int key at each level; it holds null until assigned.
        /// </summary>
        private Dictionary<int, Dictionary<int, Parameter>> _parameterCache = null;

        public static IConnections Connections
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public static IParameterDefinitions ParameterDefinitions
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public static ParameterFactory GetParameterFactory(int connectionId)
        {
            return null;
        }

        public static void CloseFactory(int connectionId)
        {
        }

        /// <summary>
        /// The constructor is private, so only code inside this class can create a factory.
        /// </summary>
        private ParameterFactory(int connectionId)
        {
        }

        private void ResetParameters()
        {
        }

        public int ConnectionId
        {
            get
            {
                return 0;
            }
        }

        public DependencyEvaluator DependencyEvaluator
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public Parameter GetParameter(int sourceAddress, int parameterId)
        {
            return null;
        }

        public Parameter UpdateParameter(int sourceAddress, int parameterId, IParameterValue paramValue, bool applyDecimalPrecision)
        {
            return null;
        }

        /// <summary>
        /// Overload resolution sends an argument whose static type implements IParameterValue to
        /// the other UpdateParameter; every other argument binds here as object.
        /// </summary>
        public Parameter UpdateParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return null;
        }

        public Parameter CreateLogicalParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return null;
        }

        public Parameter CreateLogicalDateTimeParameter(int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision, bool realTimeType)
        {
            return null;
        }

        private Parameter BuildParameter(int sourceAddress, int parameterId)
        {
            return null;
        }
    }

    /// <summary>
    /// Unlike ParameterFactory, which holds a single connection, every call here names the
    /// connection by its connectionId.
    /// </summary>
    class ParameterFactoryProxy : IParameterFactory
    {
        public ParameterFactoryProxy()
        {
        }

        public void AddLogicalParameter<T>(int connectionId, int sourceAddress, int parameter, T parameterValue)
        {
        }

        public IParameter GetParameter(int connectionId, int sourceAddress, int parameterId)
        {
            return null;
        }

        public IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue)
        {
            return null;
        }

        public IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return null;
        }

        public IParameter CreateLogicalParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision)
        {
            return null;
        }
    }
}
