/*
 * Defines the simulator's error codes and error kinds, and an exception that carries one of each
 * together with an optional source place. The enum members take implicit values from 0 in
 * declaration order. The exception stores all four details in readonly fields set once by the
 * constructor and read back through the get methods.
 */
using System;

namespace NemesisCore
{
    /// <summary>
    /// Error codes of the simulator. Casts from plain numbers are allowed and keep the number.
    /// </summary>
    public enum NemesisExceptionCode_t
    {
        /// <summary>
        /// Members have no explicit values, so each number is its position from 0 here
        /// (NEMESIS_ERR_UNKNOWN is 0, INVALID_ARGUMENT is 5); inserting or reordering members
        /// changes which member a cast from a plain number gives.
        /// </summary>
        NEMESIS_ERR_UNKNOWN,
        NEMESIS_ERR_INVALID_PARAM,
        NEMESIS_ERR_GET_DATA_MANAGER_FAIL,
        UNKNOWN_PARAMETER,
        UNKNOWN_DEVICE_ERR,
        INVALID_ARGUMENT,
        INVALID_ARGUMENTS,
        INVALID_DEVICE_CONFIG,
        INVALID_DEVICE_PARAMETERS,
        DEVICE_ALREADY_EXISTS,
        DUPLICATE_ADDRESS,
        SIM_DEVICE_ERR,
        METHOD_CALL_NOT_ALLOWED,
        FILE_NOT_FOUND,
        GENERAL_ERROR,
        INITIALIZATION_ERROR,
        FRAME_UNINITIALIZED,
        LICENSE_ERROR,
        CERTIFICATE_ERROR,
        NOT_CERTIFIED,
        ENCRYPTION_ERROR,
        ETHERNET_ARG_ERR,
        RUN_MODE_SWITCH_FAIL,
        ADPERR_CM_FAILED_TO_SAVE_DEVICE_CFG,
        ADPERR_CM_FAILED_TO_LOAD_DEVICE_CFG,
        LoadFailed,
        LoadFailedFileVersion,
        LoadFailedTraceDevice,
        LoadFailedSimulationType,
        LoadFailedDeviceName,
        NemesisExCode_DeviceMgr_SpoCommandFail
    }

    /// <summary>
    /// Kinds of simulator errors.
    /// </summary>
    public enum NemesisErrorType_t
    {
        /// <summary>
        /// Also numbered implicitly from 0 in this order, so NEMESIS_ERR_GENERAL is the default
        /// value of the type.
        /// </summary>
        NEMESIS_ERR_GENERAL,
        NEMESIS_ERROR,
        NemesisErrorType_Error,
        INFO,
        FAILURE,
        LOGICAL_ERR,
        ERROR_SEVERITY_HIGH,
        OUT_OF_RANGE_ERROR,
        NULL_ARGUMENT_ERROR,
        INVALID_PARAMETER,
        DEVICE_ERROR,
        CONFIGURATION_ERROR,
        COMMUNICATION_ERROR,
        FUNCTIONAL_ERROR,
        FILE_ERROR,
        LICENSE_ERROR,
        SECURITY_ERROR,
        FileProcessingError,
        ParseResponseError,
        ParseDeviceError
    }

    /// <summary>
    /// The simulator's exception: a message with an error code, an error type and the place
    /// (file or method, and line) where it was raised.
    /// </summary>
    [Serializable]
    public class NemesisException : Exception
    {
        private readonly NemesisExceptionCode_t exceptionCode;
        private readonly NemesisErrorType_t errorType;
        private readonly string fileName;
        private readonly uint lineNumber;

        /// <summary>
        /// The message goes to Exception.Message; file and line only record where the error was
        /// raised and are not added to the message text.
        /// </summary>
        public NemesisException(string message, NemesisExceptionCode_t code, NemesisErrorType_t type, string file, uint line)
            : base(message)
        {
            exceptionCode = code;
            errorType = type;
            fileName = file;
            lineNumber = line;
        }

        /// <summary>
        /// Leaves the place unset: getFileName then returns null and getLineNumber returns 0.
        /// </summary>
        public NemesisException(string message, NemesisExceptionCode_t code, NemesisErrorType_t type)
            : this(message, code, type, null, 0u)
        {
        }

        public NemesisExceptionCode_t getExceptionCode()
        {
            return exceptionCode;
        }

        public NemesisErrorType_t getErrorType()
        {
            return errorType;
        }

        public string getFileName()
        {
            return fileName;
        }

        public uint getLineNumber()
        {
            return lineNumber;
        }
    }
}
