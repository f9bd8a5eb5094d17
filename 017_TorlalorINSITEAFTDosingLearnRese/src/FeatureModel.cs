using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// Feature model: runs the AFT dosing learn reset on the ECM through the ECU data service of
	/// the feature's connection, and tells whether that connection is an image.
	/// </summary>
	[ProgId("Torlalor.AFTDosingLearnResetModel.1")]
	[Guid("6BA2F193-6E66-4C72-9988-B0E6C9D799B6")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class FeatureModel : ECMPropertyPageHelper, IFeatureModel
	{
		#region Fields

		private IDataService m_DataService;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the ECM's answer cannot be used.
		/// </summary>
		public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		#endregion

		#region Constructor

		/// <summary>
		/// Parameterless constructor so the class can be created through COM by its ProgId.
		/// </summary>
		public FeatureModel()
		{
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

		#region IFeatureModel Members

		/// <summary>
		/// Runs the dosing learn reset on the ECM.
		/// </summary>
		/// <returns>The ECM's exit code (0 when it accepted the reset), or -1 when the reset could
		/// not be run.</returns>
		public int PerformReset()
		{
			try
			{
				IGroup outParams;
				int response = m_DataService.ExecuteOperation(FeatureConstants.ResetOperationId, new ParameterValueGroup(), out outParams);
				if (response != FeatureConstants.PositiveResponse)
				{
					OnErrorOccurred(FeatureError.IncorrectResponceError);
				}
				return response;
			}
			catch (Exception ex)
			{
				HandleException(ex);
				return FeatureConstants.NoResponse;
			}
		}

		/// <summary>
		/// Whether the feature's connection is an image (an ECM image file, not an ECM).
		/// </summary>
		public bool CheckImageConnection()
		{
			IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
			return connection != null && connection.ConnectionType == ConnectionType.Image;
		}

		#endregion

		#region Private Methods

		private void OnErrorOccurred(FeatureError error)
		{
			var handler = ErrorOccurred;
			handler?.Invoke(this, new ErrorOccurredEventArgs(error));
		}

		#endregion
	}
}
