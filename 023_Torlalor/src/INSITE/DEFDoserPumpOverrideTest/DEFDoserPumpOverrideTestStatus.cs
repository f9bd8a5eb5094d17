using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.DEFDoserPumpOverrideTest;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
	#region TestTisInformation

	/// <summary>
	/// A class to hold the TIS information for the TIS Tests.
	/// </summary>
	public class TestTisInformation
	{
		#region Private Data Members

		/// <summary>
		/// The Module ID.
		/// </summary>
	    private int _moduleiD;

		/// <summary>
		/// The tool address for the test module.
		/// </summary>
		private int _sourceAddress;

        /// <summary>
        /// The _leg index
        /// </summary>
        private int _LegIndex;

        /// <summary>
        /// The _doser index
        /// </summary>
        private int _DoserIndex;

        /// <summary>
		/// The ECUDataService object exposed by the kernel and the test TIS interface. 
		/// </summary>
        private IECUDataService exposedECUDataService;

        /// <summary>
        /// The feature active name.
        /// </summary>
        private string _FeatureActiveNameId;

        /// <summary>
        /// The timer name.
        /// </summary>
        private string _TimerName;

        /// <summary>
        /// The dosing rate name.
        /// </summary>
        private string _DosingRateName;

        /// <summary>
        /// The dosing volume name.
        /// </summary>
        private string _DosingVolumneName;

        /// <summary>
        /// The status name.
        /// </summary>
        private string _StatusName;

        /// <summary>
        /// The DEF pressure name.
        /// </summary>
        private string _DEFPressureName;

        /// <summary>
        /// The operation name.
        /// </summary>
        private string _OperationName;

        /// <summary>
        /// The feature active id.
        /// </summary>
        private string _FeatureActiveId;

        /// <summary>
        /// The timer id.
        /// </summary>
        private string _TimerId;

        /// <summary>
        /// The dosing rate id.
        /// </summary>
        private string _DosingRateId;

        /// <summary>
        /// The dosing volume id.
        /// </summary>
        private string _DosingVolumneId;

        /// <summary>
        /// The status id.
        /// </summary>
        private string _StatusId;

        /// <summary>
        /// The DEF pressure id.
        /// </summary>
        private string _DEFPressureId;

        /// <summary>
        /// The operation id.
        /// </summary>
        private string _OperationId;

        /// <summary>
        /// The leg value.
        /// </summary>
        private string _LegValue;

        /// <summary>
        /// The doser value.
        /// </summary>
        private string _DoserValue;

        #endregion Private Data Members

        #region Public Properties	

		/// <summary>
		/// There is no range check here, so any int is accepted. The value is 0 until it is set.
		/// </summary>
		public int ModuleID
		{
			get { return _moduleiD; }
			set { _moduleiD = value; }
		}
        
		/// <summary>
		/// Get/Set function for Module's Tool Address.
		/// </summary>
		public int SourceAddress
		{
			get { return _sourceAddress; }
			set { _sourceAddress = value; }
		}

        /// <summary>
		/// Get/Set function for Module Leg Index.
		/// </summary>
		public int LegIndex
        {
            // The index is stored exactly as given, including negative values. It defaults to 0,
            // which means an unset index cannot be told apart from a deliberate 0.
            get { return _LegIndex; }
            set { _LegIndex = value; }
        }
    
		/// <summary>
		/// Get/Set function for Module Doser Index.
		/// </summary>
		public int DoserIndex
        {
            get { return _DoserIndex; }
            set { _DoserIndex = value; }
        }

		/// <summary>
		/// Get/Set Kernel's implementation of ECUDataService object exposed by the test TIS interface.
		/// </summary>
		public IECUDataService ECUDataService
		{
			// This stays null until the kernel's service is assigned, so readers must not assume
			// it is present.
			get { return this.exposedECUDataService; }
			set { this.exposedECUDataService = value; }
		}


        /// <summary>
        /// Every name/id pair below is two separate strings with no link kept between them. Callers
        /// must set both halves of a pair, and each stays null until it is assigned.
        /// </summary>
        public string FeatureActiveName
        {
            // This property reads and writes the field named _FeatureActiveNameId, not
            // _FeatureActiveId. FeatureActiveName and FeatureActiveId are independent, so setting
            // one never changes the other.
            get { return _FeatureActiveNameId; }
            set { _FeatureActiveNameId = value; }
        }

        public string TimerName
        {
            get { return _TimerName; }
            set { _TimerName = value; }
        }

        public string DosingRateName
        {
            get { return _DosingRateName; }
            set { _DosingRateName = value; }
        }

        public string DosingVolumeName
        {
            // The backing field is spelled _DosingVolumneName while the property is
            // DosingVolumeName. Only the property name is visible outside the class, so the field
            // can be renamed without affecting callers.
            get { return _DosingVolumneName; }
            set { _DosingVolumneName = value; }
        }


        public string StatusName
        {
            get { return _StatusName; }
            set { _StatusName = value; }
        }


        public string DEFPressureName
        {
            get { return _DEFPressureName; }
            set { _DEFPressureName = value; }
        }

        public string OperationName
        {
            get { return _OperationName; }
            set { _OperationName = value; }
        }


        public string FeatureActiveId
        {
            get { return _FeatureActiveId; }
            set { _FeatureActiveId = value; }
        }

        public string TimerId
        {
            get { return _TimerId; }
            set { _TimerId = value; }
        }

        public string DosingRateId
        {
            get { return _DosingRateId; }
            set { _DosingRateId = value; }
        }

        public string DosingVolumeId
        {
            // Like DosingVolumeName, this property sits on a differently spelled field,
            // _DosingVolumneId.
            get { return _DosingVolumneId; }
            set { _DosingVolumneId = value; }
        }


        public string StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; }
        }


        public string DEFPressureId
        {
            get { return _DEFPressureId; }
            set { _DEFPressureId = value; }
        }

        public string OperationId
        {
            get { return _OperationId; }
            set { _OperationId = value; }
        }


        /// <summary>
        /// LegValue is a string held apart from the int LegIndex. Nothing here keeps the two
        /// consistent, so whoever sets one is responsible for the other.
        /// </summary>
        public string LegValue
        {
            get { return _LegValue; }
            set { _LegValue = value; }
        }


        /// <summary>
        /// DoserValue is stored separately from DoserIndex in the same way, with no syncing between
        /// them.
        /// </summary>
        public string DoserValue
        {
            get { return _DoserValue; }
            set { _DoserValue = value; }
        }
        #endregion Public Properties	
	}

	#endregion TestTisInformation

	#region Event Argument Definitions

    /// <summary>
    /// Class to hold event data for RunOperationEvents.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError _Error;

        /// <summary>
        /// Contstructor
        /// </summary>
        /// <param name="error">RunOperationEventArgs</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // The error is kept as passed, including null. The setter can also replace it after
            // construction.
            _Error = error;
        }

        /// <summary>
        /// Error information. Call will be blocked waiting for error to execute returned method.
        /// </summary>
        public RunOperationEventError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
    }


	/// <summary>
	/// These are const fields, so C# copies their values into every place that reads them at build
	/// time. Changing a value takes effect only in code that is rebuilt against it.
	/// </summary>
	internal static class TestTokens
	{
        //Parameter Name = Engine Test State;Label Name = Engine Test State;Unit = NONE
		public const int TestStateToken = 16788037;

		/// <summary>
		/// LegNumber and DoserNumber are constants fixed at build time. They are distinct from the
		/// per-test LegIndex and DoserIndex properties, which are set at run time.
		/// </summary>
		public const int LegNumber = 16827124;
        public const int DoserNumber = 16827125;

    }

    /// <summary>
    /// Class to hold event data for ErrorOccurred.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private DEFDoserPumpOverrideTestError _Error;

        /// <summary>
        /// Error information. Use this object to get info about the error and
        /// other related information.
        /// </summary>
        /// <param name="error"></param>
        public ErrorOccurredEventArgs(DEFDoserPumpOverrideTestError error)
        {
            // The error is stored as given, with no null check, so handlers that read Error must
            // allow for null.
            _Error = error;
        }

        /// <summary>
        /// Error object
        /// </summary>
        public DEFDoserPumpOverrideTestError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
    }
	
	/// <summary>
	/// Class to hold event data for MonitorUpdatedEvent.
	/// </summary>
	public class MonitorUpdatedEventArgs : EventArgs
	{
        private string _ParameterId;
        private string _Value;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parameterId">Parameter</param>
		/// <param name="value">Value of the current parameter.</param>
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
            // Both strings are kept exactly as passed, so a null or empty parameter id or value
            // reaches the handlers unchanged.
            _ParameterId = parameterId;
            _Value = value;
		}

		/// <summary>
		/// Specifies the updated value.
		/// </summary>
		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		
		/// <summary>
		/// Returns the Parameter ID that's being updated.
		/// </summary>
		public string ParameterId
		{
			get { return _ParameterId; }
			set { _ParameterId = value; }
		}
	}       	

    /// <summary>
    /// Class to hold event data for TestStatusUpdated.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private DEFDoserPumpOverrideTestStatus _Status;
        private int _TISId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">The updated statuses of the TIS tests</param>
        public TestStatusUpdatedEventArgs(Dictionary<int, DEFDoserPumpOverrideTestStatus> status)
        {
            // The model reports one TIS test at a time: its id and its status.
            foreach (KeyValuePair<int, DEFDoserPumpOverrideTestStatus> tisStatus in status)
            {
                _TISId = tisStatus.Key;
                _Status = tisStatus.Value;
            }
        }

        /// <summary>
        /// The updated status of the TIS test
        /// </summary>
        public DEFDoserPumpOverrideTestStatus Status
        {
            get { return _Status; }

			set { _Status = value; }
        }

        /// <summary>
        /// The updated Status of which tests are running or not.
        /// </summary>
        public int TISId
        {
            get
            {
                return _TISId;
            }

            set
            {
                _TISId = value;
            }
        }

    }
    #endregion Event Argument Definitions
}
