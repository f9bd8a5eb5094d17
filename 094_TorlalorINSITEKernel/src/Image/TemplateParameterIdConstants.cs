/*
 * Keeps the template parameter ids as public compile-time string constants, one per parameter,
 * with no state or behavior of its own.
 */
namespace Torlalor.INSITE.Kernel.Image
{
    /// <summary>
    /// Template parameter ids the logical tokens map to. Each value equals its member name, as in TemplateConstants.
    /// </summary>
    public class TemplateParameterIdConstants
    {
        /// <summary>
        /// Because nameof yields the identifier, renaming a member here also changes the id string
        /// it carries, so any text that must equal the old id has to change with it.
        /// </summary>
        public const string StaticText = nameof(StaticText);
        public const string MessageOrParameter = nameof(MessageOrParameter);
        /// <summary>
        /// These values are const, so each assembly that uses them copies them in when it is built;
        /// a changed value reaches another assembly only after that assembly is rebuilt.
        /// </summary>
        public const string FmiFull = nameof(FmiFull);
        public const string FmiShort = nameof(FmiShort);
        public const string FmiText = nameof(FmiText);
        public const string EcuAddress = nameof(EcuAddress);
        public const string EcuName = nameof(EcuName);
        public const string CalibrationPartNumber = nameof(CalibrationPartNumber);
        /// <summary>
        /// Each Padded, Hex and StringDescription variant is a separate id with its own string.
        /// None is built from the base id at run time, so CalibrationPartNumberPadded never equals
        /// CalibrationPartNumber.
        /// </summary>
        public const string CalibrationPartNumberPadded = nameof(CalibrationPartNumberPadded);
        public const string CalibrationPartNumberHex = nameof(CalibrationPartNumberHex);
        public const string CalibrationPartNumberHexPadded = nameof(CalibrationPartNumberHexPadded);
        public const string CalibrationPartNumberHexStringDescription = nameof(CalibrationPartNumberHexStringDescription);
        public const string CalibrationPartNumberHexStringDescriptionPadded = nameof(CalibrationPartNumberHexStringDescriptionPadded);
        public const string SoftwarePartNumber = nameof(SoftwarePartNumber);
        public const string SoftwarePartNumberPadded = nameof(SoftwarePartNumberPadded);
        public const string SoftwarePartNumberStringDescription = nameof(SoftwarePartNumberStringDescription);
        public const string SoftwarePartNumberStringDescriptionPadded = nameof(SoftwarePartNumberStringDescriptionPadded);
        public const string SoftwarePartNumberHex = nameof(SoftwarePartNumberHex);
        public const string SoftwarePartNumberHexPadded = nameof(SoftwarePartNumberHexPadded);
        public const string SoftwarePartNumberHexStringDescription = nameof(SoftwarePartNumberHexStringDescription);
        public const string SoftwarePartNumberHexStringDescriptionPadded = nameof(SoftwarePartNumberHexStringDescriptionPadded);
        public const string EcuMessageFullSourceAddressWithName = nameof(EcuMessageFullSourceAddressWithName);
        public const string SusNumber = nameof(SusNumber);
        public const string EcmReFlashSoftwareStringDescription = nameof(EcmReFlashSoftwareStringDescription);
        public const string EcmDestinationAddress = nameof(EcmDestinationAddress);
        public const string EcmIsSecurityConfigured = nameof(EcmIsSecurityConfigured);
        public const string Url = nameof(Url);
        public const string CalibrationIdentifiersDescription = nameof(CalibrationIdentifiersDescription);
        public const string Sid31 = nameof(Sid31);
        public const string FvnStringDescription = nameof(FvnStringDescription);
        /// <summary>
        /// The Operation prefix is part of the value itself: OperationTag's value is
        /// "OperationTag", not "Tag".
        /// </summary>
        public const string OperationTag = nameof(OperationTag);
        public const string OperationGsharp = nameof(OperationGsharp);
        public const string WaitForSessionReset = nameof(WaitForSessionReset);
        public const string OperationCompressionCode = nameof(OperationCompressionCode);
        public const string OperationGlobalNotSupported = nameof(OperationGlobalNotSupported);
        public const string OperationGetConfigId = nameof(OperationGetConfigId);
        public const string OperationGetLastSuccessfulSubscriberId = nameof(OperationGetLastSuccessfulSubscriberId);
        public const string OperationGetProgrammerId = nameof(OperationGetProgrammerId);
    }
}
