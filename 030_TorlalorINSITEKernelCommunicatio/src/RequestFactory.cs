/*
 * Builds Request objects for the communication queue from a request type and loosely typed
 * arguments, picking the concrete request class with a switch over RequestType. Each overload
 * builds only the types its arguments can carry and returns null for any other type, so callers
 * must check the result. Several overloads hand unmatched types down to the
 * parameter-and-repeat-period overload. After construction the factory sets synchronous mode and,
 * in some overloads, the repeat period that RequestQueue reads to decide whether a processed
 * request is queued again.
 */
using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    internal abstract class RequestFactory
    {
        /// <summary>
        /// Passes -1 as the repeat period, and RequestQueue re-queues only requests whose period is
        /// above zero, so requests from this overload run once.
        /// </summary>
        public static Request CreateNewRequest(RequestType requestType, Object parameter, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
        {
            return CreateNewRequest(requestType, parameter, connectionId, sourceAddress, protocol, synchronous, -1);
        }

        /// <summary>
        /// The parameter must already be the type the chosen request expects, because the casts
        /// below throw on a mismatch instead of returning null. A type without a case here, such as
        /// SingleWrite or MultipleWrite, yields null.
        /// </summary>
        public static Request CreateNewRequest(RequestType requestType, Object parameter, int connectionId, int sourceAddress, Protocol protocol, bool synchronous, int repeatPeriod)
        {
            Request computedRequest = null;

            switch (requestType)
            {
                case RequestType.ArrayRead:
                    // The as cast turns a parameter of the wrong type into null, and the
                    // constructor then reads spec.ArrayId, so this throws a
                    // NullReferenceException.
                    computedRequest = new ArrayReadRequest(parameter as ArrayReadRequestSpecification, connectionId, sourceAddress, protocol);
                    break;

                case RequestType.WriteArray:
                    // A direct cast, so a parameter of the wrong type throws InvalidCastException.
                    // A null parameter passes the cast and throws when Array is read.
                    ArrayWriteRequestSpecification specification = (ArrayWriteRequestSpecification)parameter;
                    computedRequest = new ArrayWriteRequest(specification.Array, specification.Value, connectionId, sourceAddress, protocol, specification.Index);
                    break;

                case RequestType.SingleRead:
                    computedRequest = new SingleReadRequest(parameter, connectionId, sourceAddress, protocol);
                    break;

                case RequestType.MultipleRead:
                    // A List<string> passes this cast through interface covariance, but a
                    // List<int> throws, because covariance does not apply to value types.
                    computedRequest = new MultipleReadRequest((IEnumerable<object>)parameter, connectionId, sourceAddress, protocol);
                    break;


                case RequestType.SubSystemComponentIdRead:
                    computedRequest = new SubSystemComponentIdReadRequest(connectionId, sourceAddress, protocol);
                    break;

                case RequestType.DataPlateRead:
                    // Unboxing needs a boxed int exactly, so a boxed short or long throws
                    // InvalidCastException. For example, a parameter of 5 gives a request for data
                    // plate item 5.
                    computedRequest = new DataPlateReadRequest(connectionId, sourceAddress, protocol, (int)parameter);
                    break;

                case RequestType.DM30MessageRead:
                    // With no SPN data the request gets a new empty list. DM30MessageReadRequest
                    // then makes one call, with the parameter if one is set, or with the empty
                    // list if it is null.
                    computedRequest = new DM30MessageReadRequest(parameter, new List<KeyValuePair<int, int>>(), connectionId, sourceAddress, protocol);
                    break;
            }

            // Null here means the type had no case, and that null is returned unchanged.
            if (null != computedRequest)
            {
                computedRequest.SetSynchronousMode(synchronous);
                // A period above zero makes RequestQueue subscribe to the request's completion and
                // add it back to the queue after that period.
                computedRequest.RequestRepeatPeriod = repeatPeriod;
            }

            return computedRequest;
        }

        /// <summary>
        /// Only SingleWrite uses the value argument. Every other type falls through to the
        /// single-parameter overload, where value is ignored.
        /// </summary>
        public static Request CreateNewRequest(RequestType requestType, Object parameter, Object value, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
        {
            Request newRequest;

            switch (requestType)
            {
                case RequestType.SingleWrite:
                    newRequest = new SingleWriteRequest(parameter, value, connectionId, sourceAddress, protocol);
                    // Only the synchronous flag is set on this path, and no repeat period is
                    // assigned. Other types get -1 through the shortest overload.
                    newRequest.SetSynchronousMode(synchronous);
                    break;

                default:
                    newRequest = CreateNewRequest(requestType, parameter, connectionId, sourceAddress, protocol, synchronous);
                    break;
            }

            return newRequest;
        }

        public static Request CreateNewRequest(RequestType requestType, IDictionary<Object, Object> paramValues, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
        {
            Request newRequest = null;

            switch (requestType)
            {
                case RequestType.MultipleRead:
                    // Only the dictionary keys are used, as the parameters to read, and its values
                    // are discarded. A null dictionary throws here when Keys is read.
                    newRequest = new MultipleReadRequest(paramValues.Keys, connectionId, sourceAddress, protocol);
                    break;

                case RequestType.MultipleWrite:
                    // The whole dictionary is handed to the write request unchanged.
                    newRequest = new MultipleWriteRequest(paramValues, connectionId, sourceAddress, protocol);
                    break;

                // Any other type returns null, including single reads and writes, which are built
                // by other overloads.
                default:
                    break;
            }

            if (null != newRequest)
            {
                newRequest.SetSynchronousMode(synchronous);
            }

            return newRequest;
        }

        public static Request CreateNewRequest(RequestType requestType, String operationName, IDictionary<Object, Object> inputArgs, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
        {
            Request newRequest = null;

            switch (requestType)
            {
                case RequestType.ExecuteOperation:
                    // The name and the arguments are passed as given, and neither is checked for
                    // null here.
                    newRequest = new ExecuteOperationRequest(operationName, inputArgs, connectionId, sourceAddress, protocol);
                    break;

                default:
                    break;
            }

            if (null != newRequest)
            {
                newRequest.SetSynchronousMode(synchronous);
            }

            return newRequest;

        }

        /// <summary>
        /// Any type other than FieldWriteRequest returns null.
        /// </summary>
        public static Request CreateNewRequest(RequestType requestType, Object parameter, Object fieldParameter, Object value, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
        {
            Request newRequest = null;

            switch (requestType)
            {
                case RequestType.FieldWriteRequest:
                    newRequest = new FieldWriteRequest(parameter, fieldParameter, value, connectionId, sourceAddress, protocol);
                    break;
            }

            if (null != newRequest)
            {
                newRequest.SetSynchronousMode(synchronous);
            }

            return newRequest;
        }

        public static Request CreateNewRequest(RequestType requestType, Object parameter, string tableName, short xElementCount, short yElementCount, int connectionId, int sourceAddress, Protocol protocol, bool synchronous, int repeatPeriod)
        {
            Request computedRequest = null;

            switch (requestType)
            {
                case RequestType.ZAxisParameterRead:
                    // Both counts must be positive. For example, counts of 4 and 0 yield null, the
                    // null check below then skips setup, and the caller receives null.
                    if (xElementCount > 0 && yElementCount > 0)
                        computedRequest = new ZAxisParameterReadRequest(parameter, tableName, xElementCount, yElementCount, connectionId, sourceAddress, protocol);
                    else
                        computedRequest = null;
                    break;
                default:
                    // Any other type ignores tableName and both counts, and is built by the
                    // parameter-and-repeat-period overload.
                    computedRequest = CreateNewRequest(requestType, parameter, connectionId, sourceAddress, protocol, synchronous, repeatPeriod);
                    break;
            }

            if (null != computedRequest)
            {
                // The overload already set synchronous mode and the repeat period on the fallback
                // path. Setting them again has the same effect.
                computedRequest.SetSynchronousMode(synchronous);
                computedRequest.RequestRepeatPeriod = repeatPeriod;
            }

            return computedRequest;
        }

        public static Request CreateNewRequest(RequestType requestType, Object parameter, List<KeyValuePair<int, int>> spnData, int connectionId, int sourceAddress, Protocol protocol, bool synchronous, int repeatPeriod)
        {
            Request computedRequest = null;

            switch (requestType)
            {
                case RequestType.DM30MessageRead:
                    // The caller's SPN list is passed in as given, rather than the empty list the
                    // other overload uses, and the request keeps that same list object.
                    computedRequest = new DM30MessageReadRequest(parameter, spnData, connectionId, sourceAddress, protocol);
                    break;
                default:
                    // Any other type ignores spnData.
                    computedRequest = CreateNewRequest(requestType, parameter, connectionId, sourceAddress, protocol, synchronous, repeatPeriod);
                    break;
            }

            if (null != computedRequest)
            {
                computedRequest.SetSynchronousMode(synchronous);
                computedRequest.RequestRepeatPeriod = repeatPeriod;
            }

            return computedRequest;
        }
    }
}
