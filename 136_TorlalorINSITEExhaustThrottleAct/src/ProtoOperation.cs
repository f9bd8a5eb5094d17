using Torlalor.CNL.Events;
using Torlalor.INSITE.Unified.Factory;
using Torlalor.K2.Automation.Common;
using Torlalor.K2.Automation.Factory;
using Torlalor.K2.Automation.Interfaces;
using Torlalor.K2.Unified;
using Torlalor.K2.Utilities.DataStructures;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Sends a J1939 protocol mode request and keeps the ECM result in static state that every
    /// instance shares.
    /// </summary>
    internal class ProtoOperation
    {
        /// <summary>
        /// Holds the last result (or a failed request's error code) received by any instance;
        /// it stays 0 until a reply arrives.
        /// </summary>
        private static uint operationStatus = 0;

        public static uint OperationStatus
        {
            get { return operationStatus; }
        }

        public ProtoOperation(IInsite kernel, OperationInputArgument operationInput)
        {
            //Run protocol mode request
            dynamic protocolMode = default(dynamic);

            // The two requests differ only in their final argument: 0 for Start and 1 for any
            // other input.
            if (operationInput == OperationInputArgument.Start)
            {
                protocolMode = CNLItemFactory.CreateProtocolMode("J1939", "860111110", "7C", false, "0", "200", 0);
            }
            else
            {
                protocolMode = CNLItemFactory.CreateProtocolMode("J1939", "860111110", "7C", false, "0", "200", 1);
            }
            ICNLRequest request = protocolMode.Request;
            IQueuedHandler curQueuedHandler = new QueuedHandler();

            // The request runs asynchronously, so OperationStatus may not be updated yet when the
            // constructor returns.
            request.ExecuteByOperation(kernel, curQueuedHandler, this.handleRequestOutput, this.handleRequestError);
        }

        private bool handleRequestOutput(Dictionary<string, IList> outputItems)
        {
            // Only the first output entry is read, and the last item in its list wins.
            if (outputItems.Count > 0)
            {
                var curItems = outputItems.First();
                source curECMSource = null;

                // To get Source value
                foreach (var curvalue in curItems.Value)
                {
                    curECMSource = curvalue as source;
                }

                // Throws if no item in the list is a source.
                operationStatus = curECMSource.result;
            }
            // Returning false means no further output is expected.
            return false;
        }

        /// <summary>
        /// A failed request leaves its error's code as OperationStatus, so the status does not
        /// read as an earlier or default success.
        /// </summary>
        private bool handleRequestError(Dictionary<string, object> errorItems)
        {
            operationStatus = (uint)errorItems.Values.OfType<IError>().First().Code;
            return true;
        }
    }
}
