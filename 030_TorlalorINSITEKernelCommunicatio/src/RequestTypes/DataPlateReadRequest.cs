/*
 * Reads a single data plate item by number and reports one of three outcomes: its value, a failure
 * when no value came back, or a failure when the read threw.
 */
using System;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    /// Reads one data plate item.
    /// </summary>
    internal class DataPlateReadRequest : Request
    {
        public DataPlateReadRequest(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem)
            : base(connectionId, sourceAddress, protocol)
        {
            // The item number is stored as given and is not range-checked here.
            _DataPlateItem = dataPlateItem;
        }

        public override RequestType RequestType
        {
            get { return RequestType.DataPlateRead; }
        }

        
        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            RequestProcessingResult returnValue;

            // This start message is logged before the read, so a log with no follow-up entry means
            // the call never returned.
            MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.DataPlateReadRequest01, _DataPlateItem));

            try
            {
                IParameterValue returnedDataPlateInfo = commImplementor.GetDataPlateParameterValue(ConnectionId, SourceAddress, Protocol, _DataPlateItem);

                // The read can succeed and still return no value. That case is reported as a
                // failure.
                if (returnedDataPlateInfo == null)
                {
                    returnValue = new RequestProcessingResult(this, false);
                    MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.DataPlateReadRequestFailed, _DataPlateItem), Torlalor.INSITE.MessageLogger.MessageType.ERR);
                }
                else
                {
                    // Only a non-null value is reported as a success, and that value is the single
                    // result object.
                    returnValue = new RequestProcessingResult(this, true, returnedDataPlateInfo);
                    MessageLog.Instance.WriteMessage(ResourceStrings.DataPlateReadRequest02);
                }
            }
            catch (Exception)
            {
                // Every exception type is caught here. The failed result carries no exception
                // object, unlike ExecuteOperationRequest, so only the log records the cause.
                returnValue = new RequestProcessingResult(this, false);
                MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.UnableToReadDataPlateItem, _DataPlateItem), Torlalor.INSITE.MessageLogger.MessageType.ERR);
            }
            return returnValue;
        }
        private readonly int _DataPlateItem;
    }
}
