using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.DataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices
{
	/// <summary>
	/// Holds one connection and one writer, so each instance writes to a single controller.
	/// </summary>
	internal class DataWriter
	{
		private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection _connection;

		private Torlalor.INSITE.Kernel.CommunicationServices.IWriter _writer;

		private NonStandardEntityEvaluator _nonStandardEntityEvaluator;

		private DesiredValueManager _desiredValueManager;

		private DependencyEvaluator _dependencyEvaluator;

		private ParameterFactory _parameterFactory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataWriter(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection, Torlalor.INSITE.Kernel.CommunicationServices.IWriter writer, DependencyEvaluator dependencyEvaluator, NonStandardEntityEvaluator nonStandardEntityEvaluator, ParameterFactory parameterFactory, DesiredValueManager desiredValueManager) : base()
		{
			_connection = connection;
			_writer = writer;
			_dependencyEvaluator = dependencyEvaluator;
			_nonStandardEntityEvaluator = nonStandardEntityEvaluator;
			_parameterFactory = parameterFactory;
			_desiredValueManager = desiredValueManager;
		}

		/// <summary>
		/// Writes the value (a display value is converted to the raw one first) after checking the
		/// parameter's dependencies; returns the parameter with the value written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter WriteParameter(int sourceAddress, int parameterId, object paramValue, bool valueIsRaw)
		{
			return Write(sourceAddress, parameterId, paramValue, valueIsRaw, true, true);
		}

		/// <summary>
		/// conversionNeeded and checkDependency let a caller skip unit conversion or the dependency
		/// check for this write.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteParameter<T>(int sourceAddress, int parameterId, T paramValue, bool valueIsRaw, bool conversionNeeded, bool checkDependency)
		{
			Write(sourceAddress, parameterId, paramValue, valueIsRaw, conversionNeeded, checkDependency);
		}

		/// <summary>
		/// Writes the group's values one parameter after the other, in the group's order; returns
		/// the parameters written. A failed write stops the group there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IGroup WriteGroup(int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterValueGroup groupForWrite, bool valuesAreRaw)
		{
			Group written = _parameterFactory.CreateGroup(groupForWrite.Id);
			foreach (KeyValuePair<int, object> value in groupForWrite)
			{
				written.Add(Write(sourceAddress, value.Key, value.Value, valuesAreRaw, true, true));
			}
			return written;
		}

		/// <summary>
		/// T is the whole array value list written under arrayId, not a single element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteArray<T>(int sourceAddress, int arrayId, T arrayValueList, bool valueIsRaw)
		{
			int index = 0;
			foreach (object value in (IEnumerable)arrayValueList)
			{
				_writer.SetArrayValueByIndex(arrayId, index++, value, sourceAddress, ParameterFactory.GetProtocol(_connection));
			}
		}

		/// <summary>
		/// The communication layer writes every value through to the ECU and has no separate save
		/// request, so there is nothing left to save here.
		/// </summary>
		public void SaveChanges(int parameterId)
		{
		}

		/// <summary>The dependency definitions that block a write of the parameter now.</summary>
		public void CheckDependencies(int sourceAddress, int parameterId, out System.Collections.Generic.IList<Torlalor.INSITE.Kernel.ECMServicesAPI.IDependencyDefinition> dependencies)
		{
			dependencies = _dependencyEvaluator.CheckDependencies(sourceAddress, parameterId);
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// A write blocked by the dependencies throws ParameterWriteBlocked (or
		/// ParameterDependencyBlocked when a dependency definition blocks it); a value the ECU
		/// refuses throws the writer's ECMServicesException.
		/// </summary>
		private Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter Write(int sourceAddress, int parameterId, object paramValue, bool valueIsRaw, bool conversionNeeded, bool checkDependency)
		{
			if (checkDependency)
			{
				if (_dependencyEvaluator.IsWriteBlocked(sourceAddress, parameterId))
				{
					throw new ECMServicesException(ECMServicesErrorCodes.ParameterWriteBlocked, "Parameter " + parameterId + " is write blocked");
				}
				if (_dependencyEvaluator.CheckDependencies(sourceAddress, parameterId).Count > 0)
				{
					throw new ECMServicesException(ECMServicesErrorCodes.ParameterDependencyBlocked, "The dependencies of parameter " + parameterId + " block its write");
				}
			}

			Parameter parameter = _parameterFactory.CreateEmptyParameter(sourceAddress, parameterId);
			object rawValue = paramValue;
			if (!valueIsRaw && conversionNeeded && parameter.Definition != null)
			{
				rawValue = ValueConverter.GetRawValue<object>(parameter.Definition, Convert.ToString(paramValue, CultureInfo.InvariantCulture), _connection.ConnectionId, sourceAddress);
			}

			_writer.SetParameterValue(parameterId, rawValue, sourceAddress, ParameterFactory.GetProtocol(_connection));
			parameter.SetValue(new ParameterValue(parameterId, rawValue, ParameterValueType.Unknown));
			return parameter;
		}
	}
}
