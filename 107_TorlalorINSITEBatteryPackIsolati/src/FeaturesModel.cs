using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Feature model: runs the battery pack isolation reset on the ECM through the ECU data
	/// service of the feature's connection, and gives the type of that connection.
	/// </summary>
	[ProgId("Torlalor.BatteryPackIsolationResetModel.1")]
	[Guid("39604561-9FFF-45E7-A283-D2CBFD1DCDAD")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
	{
		#region Fields

		private IDataService m_DataService;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the ECM's data cannot be read.
		/// </summary>
		public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// Occurs when the operation could not be run on the ECM.
		/// </summary>
		public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		#endregion

		#region Constructor

		/// <summary>
		/// Parameterless constructor so the class can be created through COM by its ProgId.
		/// </summary>
		public FeaturesModel()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of the feature's connection; no connection when it is gone.
		/// </summary>
		public ConnectionTypesEnum ConnectionType
		{
			get
			{
				IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
				return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type;
			}
		}

		#endregion

		#region Overloaded OnMethods

		protected override void Init(string regKeyPath)
		{
			try
			{
				base.Init(regKeyPath);
				m_DataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
					new Version(1, 1), true) as IDataService;
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		#endregion

		#region IFeaturesModel Members

		/// <summary>
		/// Runs the battery pack isolation reset on the ECM.
		/// </summary>
		/// <returns>The ECM's exit code (0 when it accepted the reset), or -1 when the reset could
		/// not be run.</returns>
		public int ExecuteOperation()
		{
			try
			{
				IGroup outParams;
				return m_DataService.ExecuteOperation(FeaturesConstants.ResetOperationId, new ParameterValueGroup(), out outParams);
			}
			catch (Exception ex)
			{
				HandleException(ex);
				OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
				return FeaturesConstants.NoResponse;
			}
		}

		#endregion

		#region Private Methods

		private void OnErrorOccurredInOperation(RunOperationEventError error)
		{
			var handler = ErrorOccurredInOperation;
			handler?.Invoke(this, new RunOperationEventArgs(error));
		}

		#endregion
	}
}
