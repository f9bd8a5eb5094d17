using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.BoostPowerHistory
{
	/// <summary>
	/// Feature model: reads the monitor parameters and the ECM's boost power log through the
	/// kernel, on the connection and ECU that the host or SetKernel gives it.
	/// </summary>
	[ProgId("Torlalor.BoostPowerHistoryModel.1")]
	[Guid("876FADF8-49D4-4E5C-B385-5545B1AF51E9")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class FeatureModel : ECMPropertyPageHelper, IFeatureModel
	{
		#region Constants

		/// <summary>
		/// The boost power log: the ECM's array 0x0128 (the part names no id, so it takes the
		/// part's own), a table of three columns (engine hours, EPD duration, boost power switch
		/// state); a record with no engine hours is an empty slot.
		/// </summary>
		private const int LogArrayId = 0x0128;

		private const int RecordLength = 3;

		/// <summary>
		/// The monitor grid's parameters, in their row order: the boost power switch state and
		/// the total EPD duration (the part names no ids: they take the part's range).
		/// </summary>
		internal static readonly int[] MonitorParameterIds = { 0x01280101, 0x01280102 };

		#endregion

		#region Events

		public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

		public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// The page runs no operation on the ECM: nothing raises it.
		/// </summary>
		public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		#endregion

		#region Constructor

		/// <summary>
		/// Parameterless constructor so the class can be created through COM by its ProgId.
		/// </summary>
		public FeatureModel()
		{
		}

		#endregion

		#region IFeatureModel Members

		/// <summary>
		/// Reads each monitor parameter and raises MonitorUpdated with its display value.
		/// </summary>
		public void BeginMonitoring()
		{
			foreach (int parameterId in MonitorParameterIds)
			{
				IParameter parameter = GetParameterDisplayValue(parameterId);
				MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(parameterId.ToString(CultureInfo.InvariantCulture),
					parameter == null ? string.Empty : parameter.DisplayValue));
			}
		}

		/// <summary>
		/// The parameter's raw value as the ECM gives it; empty when it cannot be read.
		/// </summary>
		public string GetParameterRawValue(int parameterId)
		{
			IParameter parameter = GetParameterDisplayValue(parameterId);
			return parameter == null ? string.Empty : Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The parameter's name and unit from the metadata; empty when it has none.
		/// </summary>
		public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
		{
			try
			{
				IMetadataServices metadata = ECMServices.MetadataServices;
				int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
				int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
				IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
				return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
					definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
			}
			catch (Exception ex)
			{
				HandleException(ex);
				return new ParameterDisplayInfo(string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// The log's records in the ECM's order, empty slots skipped; a log that cannot be read
		/// raises ErrorOccurred and gives none.
		/// </summary>
		public ICollection<FeatureLogParameters> InternalReadLogArray()
		{
			List<FeatureLogParameters> records = new List<FeatureLogParameters>();
			try
			{
				IConnection connection = ECMServices.Connections.Get(ConnectionId);
				IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
				IParameterValue table = reader.GetArrayValue(LogArrayId, GetECU(connection).SourceAddress,
					Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetProtocol(connection));
				List<IParameterValue> elements = new List<IParameterValue>(table.ValueAsCollection());
				if (table.ReadStatus != ECMServicesErrorCodes.NoError || elements.Count < RecordLength)
				{
					OnErrorOccurred(FeatureError.FailedToReadParameterData);
					return records;
				}
				for (int index = 0; index + RecordLength <= elements.Count; index += RecordLength)
				{
					FeatureLogParameters record = new FeatureLogParameters
					{
						EngineHours = elements[index].ValueAs<uint>(),
						EpdDuration = elements[index + 1].ValueAs<uint>(),
						BoostPowerSwitchState = elements[index + 2].ValueAs<uint>()
					};
					if (record.EngineHours > 0)
					{
						records.Add(record);
					}
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
				OnErrorOccurred(FeatureError.FailedToReadParameterData);
			}
			return records;
		}

		/// <summary>
		/// The parameter as read from the ECM; null (and ErrorOccurred) when it cannot be read.
		/// </summary>
		public IParameter GetParameterDisplayValue(int parameterId)
		{
			try
			{
				IParameter parameter = Services.ReadParameter(parameterId);
				if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
				{
					return parameter;
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			OnErrorOccurred(FeatureError.FailedToReadParameterData);
			return null;
		}

		/// <summary>
		/// The kernel, connection and ECU the reads go to, as the host gives a helper.
		/// </summary>
		public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
		{
			((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The ECU the feature works on, on its connection.
		/// </summary>
		private IECU GetECU(IConnection connection)
		{
			foreach (ISystem system in connection.Systems)
			{
				IECU ecu = system.GetECU(ModuleId);
				if (ecu != null)
				{
					return ecu;
				}
			}
			return null;
		}

		private void OnErrorOccurred(FeatureError error)
		{
			ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
		}

		#endregion
	}
}
