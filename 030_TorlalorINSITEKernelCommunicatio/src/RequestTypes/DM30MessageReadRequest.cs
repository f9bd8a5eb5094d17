/*
 * Reads DM30 message data through the communication implementor and returns a read-only list of
 * string lists, one inner list per call. How many calls are made depends on whether a parameter
 * was given and how many SPN pairs were supplied.
 */
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    internal class DM30MessageReadRequest : Request
    {
        public DM30MessageReadRequest(object parameter, List<KeyValuePair<int, int>> spnData, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            _Parameter = parameter;
            // The list reference is stored, not copied, so changes the caller makes to the list
            // before the request runs are seen here.
            _SpnData = spnData;
        }

        public override RequestType RequestType
        {
            get { return RequestType.DM30MessageRead; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            //If we pass a single parameter, the data returned will be in a single Array. Expectation of some modules, 
            List<List<string>> result
                = new List<List<string>>();

            // With a parameter, one call is made with the whole SPN list, and the result holds
            // exactly one inner list.
            if (null != _Parameter)
            {
                MessageLog.Instance.WriteMessage(ResourceStrings.DM30MessageReadRequest05);
                List<string> parameterBytes = commImplementor.GetDM30MessageValue(ConnectionId, SourceAddress, Protocol, _Parameter, _SpnData);
                MessageLog.Instance.WriteMessage(ResourceStrings.DM30MessageReadRequest06);
                result.Add(parameterBytes);
            }
            else
            {
                // With no parameter, each SPN pair gets its own call. For example, two pairs give
                // two calls and two inner lists, in list order. _SpnData must not be null on this
                // path.
                if (_SpnData.Any())
                {
                    foreach (KeyValuePair<int, int> keyValPair in _SpnData)
                    {
                        MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.DM30MessageReadRequest07, keyValPair.Key, keyValPair.Value));
                        List<string> spnSourceAddrBytes = commImplementor.GetDM30MessageValue(ConnectionId, SourceAddress, Protocol, null, new List<KeyValuePair<int, int>> { keyValPair });
                        MessageLog.Instance.WriteMessage(ResourceStrings.DM30MessageReadRequest08);
                        result.Add(spnSourceAddrBytes);
                    }
                }
                else
                {
                    MessageLog.Instance.WriteMessage(ResourceStrings.DM30MessageReadRequest09);
                    // An empty SPN list still makes one call, so the result always holds at least
                    // one inner list.
                    result.Add(commImplementor.GetDM30MessageValue(ConnectionId, SourceAddress, Protocol, null, _SpnData));
                    MessageLog.Instance.WriteMessage(ResourceStrings.DM30MessageReadRequest10);
                }
            }

            // This always reports success because nothing here catches exceptions. A failed read
            // throws, and ProcessRequest reports it as a failed result.
            return new RequestProcessingResult(this, true, result.AsReadOnly());
        }

        private readonly object _Parameter;
        private readonly List<KeyValuePair<int, int>> _SpnData;
    }

}
