using System;
using System.Linq;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal partial class DataWriter
    {
        public DataWriter(IConnection connection, IWriter writer, DependencyEvaluator dependencyEvaluator, ParameterFactory parameterFactory, DesiredValueManager desiredValueManager)
        {
            _connection = connection;
            _writer = writer;
            _dependencyEvaluator = dependencyEvaluator;
            _desiredValueManager = desiredValueManager;
            _parameterFactory = parameterFactory;
        }

        #region Methods

        /// <summary>
        /// Method attempts to write to the parameter specified with the requested value.  Overload for specific data types.
        /// </summary>
        /// <param name="sourceAddress">Address of ECU for which the parameter is being written.</param>
        /// <param name="parameterId">Id of parameter for which to be written.</param>
        /// <param name="paramValue">Value to be written</param>
        /// <param name="valueIsRaw">Whether the value is a raw value.</param>
        public IParameter WriteParameter(int sourceAddress, int parameterId, object paramValue, bool valueIsRaw)
        {
            // The cast boxes value types so the object overload of _WriteParameter is chosen.
            return _WriteParameter(sourceAddress, parameterId, (object)paramValue, valueIsRaw);
        }

        public void WriteParameter<T>(int sourceAddress, int parameterId, T paramValue, bool valueIsRaw)
        {
            // The result of the write is discarded; unlike the object overload, this one returns
            // nothing.
            _WriteParameter(sourceAddress, parameterId, paramValue, valueIsRaw);
        }

        /// <summary> Writes a group of parameters to the ECM (max 1 message transfer).</summary>
        /// <param name="groupForWrite">Group of parameters to be written. All parameters must be from the same ECM transaction group.</param>
        public IGroup WriteGroup(int sourceAddress, IParameterValueGroup groupForWrite, Boolean valuesAreRaw)
        {
            // The final false is passed through to _WriteGroup.
            return _WriteGroup(sourceAddress, groupForWrite, valuesAreRaw, false);
        }


        #endregion // Methods

        #region Fields

        IConnection _connection;
        IWriter _writer;
    
        DependencyEvaluator _dependencyEvaluator;
        DesiredValueManager _desiredValueManager;
        ParameterFactory _parameterFactory;

        #endregion // Fields
    }

}
