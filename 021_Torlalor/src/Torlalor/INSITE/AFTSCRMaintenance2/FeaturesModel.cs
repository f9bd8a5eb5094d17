using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// Feature model: runs the AFT SCR maintenance reset of the replaced component and reads the
    /// feature's status, through the ECU data service of the feature's connection.
    /// </summary>
    [ProgId("Torlalor.AFTSCRMaintenance2Model.1")]
    [Guid("A6C337B6-67A8-4A1F-BD83-B82B806DCB27")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        #region Fields

        private IDataService m_DataService;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the ECM's answer cannot be used.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Occurs when an operation could not be run on the ECM.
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

        #region Operations

        /// <summary>
        /// Runs the reset of the replaced component on the ECM.
        /// </summary>
        /// <param name="type">The replaced component.</param>
        /// <returns>The ECM's response code (0 when it accepted the reset), or -1 when the reset
        /// could not be run.</returns>
        public int PerformReset(ReplacementType type)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeaturesConstants.ReplacementTypeToken, (int)type);
                IGroup outParams;
                int response = m_DataService.ExecuteOperation(FeaturesConstants.ResetOperationId, inputArgs, out outParams);
                if (response != FeaturesConstants.PositiveResponse)
                {
                    OnErrorOccurred(FeatureError.IncorrectResponceError);
                }
                return response;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return FeaturesConstants.NoResponse;
            }
        }

        /// <summary>
        /// Reads the feature's status from the ECM.
        /// </summary>
        /// <returns>The status the ECM reports; Inactive when it could not be read.</returns>
        public FeatureStatus CheckStatus()
        {
            try
            {
                IParameter status = m_DataService.ReadParameter(FeaturesConstants.FeatureStatusToken);
                if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return (FeatureStatus)Convert.ToInt32(status.RawValue);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            OnErrorOccurred(FeatureError.FailedToReadFeatureStatusEnum);
            return FeatureStatus.Inactive;
        }

        #endregion

        #region Private Methods

        private void OnErrorOccurred(FeatureError error)
        {
            var handler = ErrorOccurred;
            handler?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            var handler = ErrorOccurredInOperation;
            handler?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
