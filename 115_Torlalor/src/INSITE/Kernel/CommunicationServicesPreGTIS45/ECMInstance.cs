/*
 * Presents one ECU, addressed by connection, source address and protocol, to requests as
 * parameters, arrays and operations, all served by one communication library. ECMInstance holds
 * those addressing fields, and its ECMParameters, ECMParameter, ECMArrays and ArrayDescription
 * objects keep a reference back to it and pass its fields to each library call. Errors are kept at
 * two levels. An exception thrown by a library call goes through Call into a CommonTypesResult for
 * the call as a whole. A value that was not read or written becomes an exception built by Failed
 * and carried in a CompuMasterValue or CompuMasterValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>Outcome of a call as a whole.</summary>
    internal enum ResultType
    {
        NoError,
        Error
    }

    /// <summary>
    /// Collects the exceptions of a call as a whole, apart from the errors of single values.
    /// </summary>
    internal class CommonTypesResult
    {
        private readonly List<Exception> _exceptions = new List<Exception>();

        public ResultType ResultType
        {
            // Error as soon as one exception has been added; a result with nothing added stays
            // NoError.
            get { return AnyException ? ResultType.Error : ResultType.NoError; }
        }

        public bool AnyException
        {
            get { return _exceptions.Count > 0; }
        }

        public string DiagnosticMessage
        {
            // Joins the messages in the order they were added, e.g. exceptions "A" and "B" give
            // "A; B"; with none it is an empty string.
            get { return string.Join("; ", _exceptions.Select(e => e.Message)); }
        }

        public void Add(Exception exception)
        {
            _exceptions.Add(exception);
        }
    }

    /// <summary>One value read from or written to the ECU, with the error it gave.</summary>
    internal class CompuMasterValue
    {
        public CompuMasterValue(IParameterValue value, Exception exception)
        {
            Value = value;
            Exception = exception;
        }

        public IParameterValue Value { get; private set; }

        public Exception Exception { get; private set; }

        public bool HasErrors
        {
            get { return Exception != null; }
        }
    }

    /// <summary>Several values read from or written to the ECU, with the errors they gave.</summary>
    internal class CompuMasterValues
    {
        public CompuMasterValues(IParameterValues value, IEnumerable<Exception> exceptions)
        {
            Value = value;
            // ToList enumerates the exceptions once, here. The lazy Select built over the unread
            // or unwritten parameters is evaluated after the library call has set them, and
            // HasErrors and Exceptions then stay fixed.
            Exceptions = exceptions.ToList();
        }

        public IParameterValues Value { get; private set; }

        public IList<Exception> Exceptions { get; private set; }

        public bool HasErrors
        {
            get { return Exceptions.Count > 0; }
        }
    }

    /// <summary>
    /// One ECU of a connection as the requests see it: its parameters and arrays, read and written
    /// through the communication library of the protocol.
    /// </summary>
    internal class ECMInstance
    {
        internal readonly CommunicationImplementor _library;
        internal readonly int _connectionId;
        internal readonly int _sourceAddress;
        internal readonly Protocol _protocol;

        public ECMInstance(CommunicationImplementor library, int connectionId, int sourceAddress, Protocol protocol)
        {
            _library = library;
            _connectionId = connectionId;
            _sourceAddress = sourceAddress;
            _protocol = protocol;
            // Both collections keep this instance, so every parameter or array call goes to the
            // same connection, address and protocol.
            Parameters = new ECMParameters(this);
            Arrays = new ECMArrays(this);
        }

        public ECMParameters Parameters { get; private set; }

        public ECMArrays Arrays { get; private set; }

        /// <summary>Runs an operation of the ECU; the values are its output.</summary>
        public CompuMasterValues ExecuteProcedure(string operationName, IDictionary<object, object> inputArgs, CommonTypesResult result)
        {
            IParameterValues outArgs = null;
            // When the library throws, Call records the exception in result and returns 0. That 0
            // counts as success below, so the failure shows only in result and not in the returned
            // values.
            int errorCode = Call(result, () => _library.ExecuteOperation(_connectionId, _sourceAddress, _protocol, operationName, inputArgs, out outArgs));
            // A null output becomes an empty ParameterValues, so callers can always enumerate
            // Value.
            return new CompuMasterValues(outArgs ?? new ParameterValues(), Failed(errorCode == 0, "Operation " + operationName + " ended with error " + errorCode));
        }

        /// <summary>
        /// Runs a library call; an exception goes to the call's result and gives the default.
        /// </summary>
        internal T Call<T>(CommonTypesResult result, Func<T> call)
        {
            try
            {
                // Any exception is caught here, so every wrapped library call returns normally and
                // its caller must check result.AnyException.
                return call();
            }
            catch (Exception e)
            {
                result.Add(e);
                return default(T);
            }
        }

        internal static IEnumerable<Exception> Failed(bool succeeded, string message)
        {
            // Gives either no exception or exactly one, so callers can use FirstOrDefault for a
            // single value.
            return succeeded ? Enumerable.Empty<Exception>() : new[] { new InvalidOperationException(message) };
        }
    }

    internal class ECMParameters
    {
        private readonly ECMInstance _ecm;

        internal ECMParameters(ECMInstance ecm)
        {
            _ecm = ecm;
        }

        public ECMParameter this[object parameter]
        {
            // A new, stateless ECMParameter is made on each access; nothing is cached per
            // parameter.
            get { return new ECMParameter(_ecm, parameter); }
        }

        /// <summary>
        /// Reads the parameters; with throwOnError a value that could not be read throws.
        /// </summary>
        public CompuMasterValues RetrieveMultipleValues(List<object> parameters, CommonTypesResult result, bool throwOnError)
        {
            IEnumerable<object> unread = Enumerable.Empty<object>();
            // If the library throws, Call returns null and unread stays empty. The values are then
            // an empty set with no per-parameter errors, and the exception is in result only.
            IParameterValues values = _ecm.Call(result, () => _ecm._library.GetParameterValues(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, parameters, out unread)) ?? new ParameterValues();
            // Each parameter the library reports as unread becomes one exception. For example, two
            // unread parameters give HasErrors true and two entries.
            return Checked(new CompuMasterValues(values, unread.Select(p => new InvalidOperationException("Parameter " + p + " was not read"))), throwOnError);
        }

        /// <summary>
        /// Writes the values; with throwOnError a value that could not be written throws.
        /// </summary>
        public CompuMasterValues UpdateMultipleValues(IDictionary<object, object> paramValues, CommonTypesResult result, bool throwOnError)
        {
            IEnumerable<object> unwritten = Enumerable.Empty<object>();
            // The lambda returns 0 only so that it fits Call's Func<T> signature; the library call
            // itself yields nothing.
            _ecm.Call(result, () => { _ecm._library.SetParameterValues(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, paramValues, out unwritten); return 0; });
            return Checked(new CompuMasterValues(new ParameterValues(), unwritten.Select(p => new InvalidOperationException("Parameter " + p + " was not written"))), throwOnError);
        }

        private static CompuMasterValues Checked(CompuMasterValues values, bool throwOnError)
        {
            // Only the first per-value exception is thrown. Any others are lost to the caller in
            // that case.
            if (throwOnError && values.HasErrors) throw values.Exceptions[0];
            return values;
        }
    }

    internal class ECMParameter
    {
        private readonly ECMInstance _ecm;
        private readonly object _parameter;

        internal ECMParameter(ECMInstance ecm, object parameter)
        {
            _ecm = ecm;
            _parameter = parameter;
        }

        public CompuMasterValue RetrieveValue(CommonTypesResult result)
        {
            // A null value, whether from the library or from a caught exception, is replaced by
            // one with ErrorFromECU status. Its ReadStatus is then not NoError, so the value's
            // error is set below as well.
            IParameterValue value = _ecm.Call(result, () => _ecm._library.GetParameterValue(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, _parameter))
                ?? new ParameterValue(_parameter, null, ParameterValueType.Unknown, ECMServicesErrorCodes.ErrorFromECU);
            return new CompuMasterValue(value, ECMInstance.Failed(value.ReadStatus == ECMServicesErrorCodes.NoError, "Parameter " + _parameter + " was not read").FirstOrDefault());
        }

        public CompuMasterValue UpdateValue(object value, CommonTypesResult result)
        {
            // Call returns default(bool), false, only when the write threw, so written is true
            // exactly when no exception was caught.
            bool written = _ecm.Call(result, () => { _ecm._library.SetParameterValue(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, _parameter, value); return true; });
            // The returned value echoes what was sent and carries ErrorFromECU as its second
            // status when the write failed.
            return new CompuMasterValue(new ParameterValue(_parameter, value, ParameterValueType.Unknown, ECMServicesErrorCodes.NoError, written ? ECMServicesErrorCodes.NoError : ECMServicesErrorCodes.ErrorFromECU),
                ECMInstance.Failed(written, "Parameter " + _parameter + " was not written").FirstOrDefault());
        }
    }

    internal class ECMArrays
    {
        private readonly ECMInstance _ecm;

        internal ECMArrays(ECMInstance ecm)
        {
            _ecm = ecm;
        }

        public ArrayDescription this[int arrayId]
        {
            get { return new ArrayDescription(_ecm, arrayId); }
        }
    }

    /// <summary>
    /// An array of the ECU: its elements as the ECU lists them, and the number of them a read
    /// covers.
    /// </summary>
    internal class ArrayDescription
    {
        private readonly ECMInstance _ecm;
        private readonly int _arrayId;
        private List<IParameterValue> _elements;

        internal ArrayDescription(ECMInstance ecm, int arrayId)
        {
            _ecm = ecm;
            _arrayId = arrayId;
        }

        public List<IParameterValue> Elements
        {
            // The array is read from the ECU on first access and the list is kept, so later reads
            // through Elements do not see ECU changes.
            get { return _elements ?? (_elements = Read().Child.ToList()); }
        }

        /// <summary>
        /// Length limits how many elements RetrieveArrayValues returns. Left at its default 0,
        /// Take(0) yields an empty set even when the read succeeds.
        /// </summary>
        public int Length { get; set; }

        public CompuMasterValues RetrieveArrayValues()
        {
            IParameterValue array = Read();
            // Unlike Elements, each call reads the array again. With Length 3 and 5 elements read,
            // only the first 3 are returned.
            return new CompuMasterValues(new ParameterValues(array.Child.Take(Length)), ECMInstance.Failed(array.ReadStatus == ECMServicesErrorCodes.NoError, "Array " + _arrayId + " was not read"));
        }

        public CompuMasterValues UpdateValue(object value, int index)
        {
            // A result local to this call collects the library's exception, so its message can go
            // into the element's error text.
            CommonTypesResult result = new CommonTypesResult();
            _ecm.Call(result, () => { _ecm._library.SetArrayValueByIndex(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, _arrayId, value, index); return 0; });
            return new CompuMasterValues(new ParameterValues(), ECMInstance.Failed(!result.AnyException, "Element " + index + " of array " + _arrayId + " was not written: " + result.DiagnosticMessage));
        }

        private IParameterValue Read()
        {
            // This read is not wrapped in Call, so an exception from the library reaches the
            // caller of Elements or RetrieveArrayValues.
            return _ecm._library.GetArrayValue(_ecm._connectionId, _ecm._sourceAddress, _ecm._protocol, _arrayId);
        }
    }
}
