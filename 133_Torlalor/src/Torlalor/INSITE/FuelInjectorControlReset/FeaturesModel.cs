using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using CONMANEVENTSLib;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
	#region ErrorOccurredEventArgs

	/// <summary>
	/// EventArgs containing the error that occurred.
	/// </summary>
	public class ErrorOccurredEventArgs : EventArgs
	{
		#region Error

		/// <summary>
		/// Gets the error that occurred.
		/// </summary>
		/// <value>The error.</value>
		public FeatureError Error { get; private set; }

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorOccurredEventArgs" /> class.
		/// </summary>
		/// <param name="error">The error.</param>
		public ErrorOccurredEventArgs(FeatureError error)
		{
			Error = error;
		}

		#endregion
	}
	#endregion

	/// <summary>
	/// EventArgs containing the Run Operation Event Error that occurred.
	/// </summary>
	public class RunOperationEventArgs : EventArgs
	{
		#region Error

		/// <summary>
		/// Gets the error that occurred.
		/// </summary>
		/// <value>The error.</value>
		public RunOperationEventError Error { get; private set; }

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="RunOperationEventArgs" /> class.
		/// </summary>
		/// <param name="error">The error.</param>
		public RunOperationEventArgs(RunOperationEventError error)
		{
			Error = error;
		}

		#endregion
	}

	#region Definition

	/// <summary>
	/// Feature model
	/// </summary>
	[System.Runtime.InteropServices.ProgId("Torlalor.FuelInjectorControlResetModel.1")]
	[System.Runtime.InteropServices.Guid("A33B35F9-574E-49EF-9E3D-0D82BFBBA32A")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class FeaturesModel : ECMPropertyPageHelper, IConnectionLostEvents, IFeaturesModel
	{
		#region Fields

		/// <summary>
		/// The error occurred
		/// </summary>
		event EventHandler<ErrorOccurredEventArgs> _errorOccurred;
		/// <summary>
		/// Backing delegate for ErrorOccurredInOperation; only OnErrorOccurredInOperation invokes
		/// it.
		/// </summary>
		event EventHandler<RunOperationEventArgs> _errorOccuredInOperation;

		/// <summary>
		/// Created in the constructor; every event accessor locks on it, and lock on null throws
		/// ArgumentNullException.
		/// </summary>
		private object _lockObject = null;

		private IDataService _dataService = null;
		#endregion

		#region Events

		/// <summary>
		/// Occurs when [error occurred].
		/// </summary>
		public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
		{
			// Custom accessors serialize changes to the handler list through _lockObject.
			add
			{
				lock (_lockObject)
				{
					_errorOccurred += value;
				}
			}
			remove
			{
				lock (_lockObject)
				{
					_errorOccurred -= value;
				}
			}
		}
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add 
            {
                lock (_lockObject)
                {
                    _errorOccuredInOperation += value;
                }
            } 
            remove 
            { 
                lock (_lockObject)
                {
                    _errorOccuredInOperation -= value;
                } 
            } 
        }
        
        /// <summary>
        /// Raises with this model as sender and does nothing while no handler is attached.
        /// </summary>
        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            if (null != _errorOccuredInOperation)
            {
                _errorOccuredInOperation(this, new RunOperationEventArgs(error));
            }
        }
        
		#endregion Events

		#region Constructor

		public FeaturesModel()
		{
            _lockObject = new object();
		}

		#endregion

		#region Overloaded OnMethods
		/// <summary>
		/// Takes the kernel's data service for the feature's ECU, which runs the operation.
		/// </summary>
		protected override void Init(string regKeyPath)
		{
			base.Init(regKeyPath);
			_dataService = Services;
		}

		/// <summary>
		/// Called when ECMPropertyPageHelper initiated Kernel service calls are completed.
		/// </summary>
		protected override void UnLoad()
		{
			base.UnLoad();
		}

		#endregion

		#region Operations

		/// <summary>
		/// Runs the operation with an empty parameter group and returns the service status code;
		/// the output group is not read.
		/// </summary>
		public int ExecuteOperation()
		{
			// Returned unchanged when the call throws; the presenter shows its failure message for
			// this value.
			int returnValue = 65533;
			IGroup group = null;
			try
			{
				IParameterValueGroup parameterValueGroup = new GroupBuilder().CreateParameterValueGroup();
				// An exception here is logged and swallowed, so callers only ever see a status
				// code.
				returnValue = _dataService.ExecuteOperation(213, parameterValueGroup, out group);
			}
			catch (Exception ex)
			{
				ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.Error, "ECMDataExtraction::ExecuteOperation() Exception is : " + ex.Message);
			}
			return returnValue;
		}

		#endregion

	    #region ConnectionLostEventHandler
		/// <summary>
		/// Connection events are received but change nothing on this page.
		/// </summary>
		public void ConnectionInterrupted()
        {
        }
        
        public void ConnectionRestored()
        {
        }
        #endregion

	}
	#endregion
}
