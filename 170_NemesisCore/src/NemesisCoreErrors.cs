/*
 * Collects the fixed message texts of simulator and device configuration errors as const strings
 * in two static classes. Because they are const, their text is copied into each assembly that uses
 * them at compile time, so a changed message reaches other assemblies only when those are rebuilt.
 */
namespace NemesisCore
{
    /// <summary>
    /// Messages of the simulator's errors.
    /// </summary>
    public static class NemesisCoreErrors
    {
        public const string NEMESIS_ARG_UNKNOWN_PARAMETER = "The parameter is not known to the simulated device.";
        /// <summary>
        /// Ends in a colon and a space so the path can be appended directly after it.
        /// </summary>
        public const string NEMESIS_CBF_FILE_INVALID_PATH = "The file path is not valid: ";
        public const string NEMESIS_CONFIG_ENCRY_FAILED_ERROR = "The configuration file could not be encrypted.";
        public const string NEMESIS_CONFIG_LOAD_FAILED_ERROR = "The configuration file could not be loaded.";
        public const string NEMESIS_CRIPTOGRAPHIC_ERROR = "The code signature could not be verified.";
        public const string NEMESIS_DEVICE_CFIG_INVALID_CBF = "The simulated device is not known.";
        public const string NEMESIS_DEVICE_SIM_DEV_ID_EXISTS = "A simulated device with this name already exists.";
        /// <summary>
        /// The {0} placeholder takes the file path through string.Format; used without formatting,
        /// the literal braces stay in the message.
        /// </summary>
        public const string NEMESIS_FILE_NOT_FOUND_WITH_FILEPATH_ARG_ERR = "The file {0} was not found.";
        public const string NEMESIS_INITIALIZE_NOT_RUN = "The simulation could not be started.";
        public const string NEMESIS_INVALID_DEVCONFIG_PARAMETERS = "The device configuration is not valid.";
        public const string NEMESIS_LICENSE_EXPIRED_ERR = "The function is not supported by the current NEMESIS license.";
        public const string NEMESIS_NULL_ARG_ERR = "An argument is null.";
        public const string NEMESIS_SIMDEVICE_NAME_NULL = "The simulated device name is null.";
        public const string NEMESIS_SIM_DEVICE_UNKNOWN = "The simulated device is not known.";
        public const string NEMESIS_SWITCH_RUNLOCATION_FAILED = "The run location could not be switched.";
    }

    /// <summary>
    /// Messages of the device configuration errors.
    /// </summary>
    public static class DeviceErrors
    {
        public const string NEMESIS_INVALID_DEVICE_PARAMETERS = "The datalink vendor and device must both be set.";
    }
}
