using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;
using NemesisCommunicationsFacade;
using NemesisCommunicationsFacade.Logging;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    ///  Set re-usable field(s) to values where assignable.
    /// </summary>
    /// <remarks>
    /// Name was FieldSetRequest but it became confusing  with the re-usable Field - Snapshot needs all Command's Field(s) to be set.
    /// </remarks>
    internal class FieldWriteRequest : Request
    {
        /// <summary>
        /// This class has no setter for these fields, so the properties below are read-only views
        /// of them.
        /// </summary>
        private object parameter;
        private object fieldParameter;
        private object value;

        public FieldWriteRequest(object parameter, object fieldParameter, object value, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameter = parameter;
            this.fieldParameter = fieldParameter;
            this.value = value;
        }

        public override RequestType RequestType
        {
            get
            {
                // Each request type returns its own fixed RequestType value.
                return RequestType.FieldWriteRequest;
            }
        }

        /// <summary>
        /// Parameter to perform the post processing
        /// </summary>
        public object Parameter
        {
            get
            {
                return parameter;
            }
        }


        /// <summary>
        /// Field within which to perform the post-write actions
        /// </summary>
        public object FieldParameter
        {
            get
            {
                return fieldParameter;
            }
        }


        /// <summary>
        /// We expect that all values have Torlalor.INSITE.Model.IParameterValue type, else we have a programming or integration error
        /// </summary>
        public object Value
        {
            get
            {
                return value;
            }
        }


        /// <summary>
        /// Writes Value to FieldParameter within Parameter. It reports success with null
        /// invalid-parameter text; a failed write throws.
        /// </summary>
        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4919);
            // add a log entry 

            string invalid_parameters_text = null;

            commImplementor.SetFieldParameterValue(ConnectionId, SourceAddress, Protocol, Parameter, FieldParameter, Value);

            // Passes in the CL string returned by memberEntry, so the exit message goes with this
            // method's entry message.
            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4934);
            // add a log entry
            return new RequestProcessingResult(this, true, invalid_parameters_text);
        }
    }
}
