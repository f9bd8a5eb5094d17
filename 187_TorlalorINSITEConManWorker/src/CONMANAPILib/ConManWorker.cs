namespace CONMANAPILib
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.Kernel.Api;
    using Torlalor.INSITE.Kernel.DataServices;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The ConMan worker: sends datalink commands to the module of the kernel's connection (the
    /// helper's connection and ECU, given by whoever creates it through the kernel's class
    /// registry) and reads what the module reports back. The commands are the module's
    /// operations, run through the helper's ECU data service.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("052113AD-8285-4E41-83FA-66B61C7458DF")]
    public class ConManWorker : ECMPropertyPageHelper, IConManWorker
    {
        /// <summary>
        /// The system reset operation (SYS_RESET).
        /// </summary>
        public const int SysResetOperationId = 0x00060004;

        /// <summary>
        /// The aftertreatment RCM reset operation, given the replaced component: the ECM's AFT SCR
        /// maintenance reset (AFT_SCR_MAINTENANCE_RESET, as 021 names it).
        /// </summary>
        public const int AftRcmResetOperationId = 0x00210004;

        /// <summary>
        /// The input of the AFT RCM reset: the replaced component (5-8).
        /// </summary>
        public const int AftReplacedComponentId = 0x00210002;

        /// <summary>
        /// The aftertreatment SCR maintenance status the module reports (a FeatureStatus number).
        /// </summary>
        public const int AftScrMaintenanceStatusId = 0x00210001;

        /// <summary>
        /// The key-off message: the user turns the keyswitch off for the given seconds, then on.
        /// </summary>
        public const string KeyOffMessage = "Turn the keyswitch off for {0} seconds, then on again, to complete the reset.";

        /// <summary>
        /// No caller holds the datalink.
        /// </summary>
        private const int Released = -1;

        private int attribution = Released;

        /// <summary>
        /// Whether the datalink is available to a caller: kNoError when the connection is up and
        /// no call holds it, else 0. A caller sets 0 while its commands run and -1 after.
        /// </summary>
        public int DatalinkCommunicationsAttribution
        {
            get { return attribution == Released && IsConnected ? (int)ModuleCommandMessageReturnCodes.kNoError : 0; }
            set { attribution = value; }
        }

        private bool IsConnected
        {
            get
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection != null && connection.IsConnected;
            }
        }

        /// <summary>
        /// 1 when the module answered the last command, else 0.
        /// </summary>
        public short ResponseReceived { get; private set; }

        /// <summary>
        /// The last answer: its length (the number of values the module gave back) in the low byte.
        /// </summary>
        public int Response { get; private set; }

        /// <summary>
        /// Sends the system reset to the module.
        /// </summary>
        public int SendDatalinkSysReset()
        {
            return Send(SysResetOperationId, new ParameterValueGroup());
        }

        /// <summary>
        /// Sends the aftertreatment RCM reset for the replaced component.
        /// </summary>
        public int SendDatalinkAFTRcmReset(int replacementType)
        {
            var inputs = new ParameterValueGroup();
            inputs.Add(AftReplacedComponentId, replacementType);
            return Send(AftRcmResetOperationId, inputs);
        }

        /// <summary>
        /// The aftertreatment SCR maintenance status the module reports; a value it cannot give
        /// throws.
        /// </summary>
        public int CheckStatus()
        {
            IParameter status = Services.ReadParameter(AftScrMaintenanceStatusId);
            if (status.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new InvalidOperationException("The module gave no AFT SCR maintenance status: " + status.LastReadStatus);
            }
            return status.RawValueAs<int>();
        }

        /// <summary>
        /// Asks the user to turn the keyswitch off for the given number of seconds, then on again,
        /// so that the module takes what was written.
        /// </summary>
        public void ShowKeyMessage(object varSrvcID)
        {
            ShowMessageBox(string.Format(CultureInfo.CurrentCulture, KeyOffMessage, varSrvcID));
        }

        private int Send(int operationId, IParameterValueGroup inputs)
        {
            ResponseReceived = 0;
            Response = 0;
            try
            {
                IGroup outputs;
                Services.ExecuteOperation(operationId, inputs, out outputs);
                ResponseReceived = 1;
                Response = outputs == null ? 0 : outputs.Count & 0xFF;
                return (int)ModuleCommandMessageReturnCodes.kMessageDelivered;
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return (int)ModuleCommandMessageReturnCodes.kMessageDeliveryFailure;
            }
        }
    }
}
