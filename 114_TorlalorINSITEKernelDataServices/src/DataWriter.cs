using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;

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
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter WriteParameter(int sourceAddress, int parameterId, object paramValue, bool valueIsRaw)
		{
			return default(Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter);
		}

		/// <summary>
		/// conversionNeeded and checkDependency let a caller skip unit conversion or the dependency
		/// check for this write.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteParameter<T>(int sourceAddress, int parameterId, T paramValue, bool valueIsRaw, bool conversionNeeded, bool checkDependency)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IGroup WriteGroup(int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterValueGroup groupForWrite, bool valuesAreRaw)
		{
			return default(Torlalor.INSITE.Kernel.ECMServicesAPI.IGroup);
		}

		/// <summary>
		/// T is the whole array value list written under arrayId, not a single element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteArray<T>(int sourceAddress, int arrayId, T arrayValueList, bool valueIsRaw)
		{
		}
	}
}
