using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.Image
{
    /// <summary>
    /// This class contains the constants used for backward compatibility with older versions of templates.
    /// </summary>
    public class TemplateBackwardCompatibilityConstants
    {
        /// <summary>
        /// This is the list of logical token id to template parameter mapping. 
        /// </summary>
        public static Dictionary<string, string> LogicalTokenToParameterMapping = new Dictionary<string, string>
        {
            { TemplateParameterConstants.StaticText, TemplateParameterIdConstants.StaticText },
            { TemplateParameterConstants.MessageOrParameter, TemplateParameterIdConstants.MessageOrParameter },
            { TemplateParameterConstants.FmiFull, TemplateParameterIdConstants.FmiFull },
            { TemplateParameterConstants.FmiShort, TemplateParameterIdConstants.FmiShort },
            { TemplateParameterConstants.FmiText, TemplateParameterIdConstants.FmiText },
            { TemplateParameterConstants.EcuAddress, TemplateParameterIdConstants.EcuAddress },
            { TemplateParameterConstants.EcuName, TemplateParameterIdConstants.EcuName },
            { TemplateParameterConstants.CalibrationPartNumber, TemplateParameterIdConstants.CalibrationPartNumber },
            { TemplateParameterConstants.CalibrationPartNumberPadded, TemplateParameterIdConstants.CalibrationPartNumberPadded },
            { TemplateParameterConstants.CalibrationPartNumberStringDescription, TemplateParameterIdConstants.CalibrationPartNumber },
            { TemplateParameterConstants.CalibrationPartNumberStringDescriptionPadded, TemplateParameterIdConstants.CalibrationPartNumberPadded },
            { TemplateParameterConstants.CalibrationPartNumberHex, TemplateParameterIdConstants.CalibrationPartNumberHex },
            { TemplateParameterConstants.CalibrationPartNumberHexPadded, TemplateParameterIdConstants.CalibrationPartNumberHexPadded },
            { TemplateParameterConstants.CalibrationPartNumberHexStringDescription, TemplateParameterIdConstants.CalibrationPartNumberHexStringDescription },
            { TemplateParameterConstants.CalibrationPartNumberHexStringDescriptionPadded, TemplateParameterIdConstants.CalibrationPartNumberHexStringDescriptionPadded },
            { TemplateParameterConstants.SoftwarePartNumber, TemplateParameterIdConstants.SoftwarePartNumber },
            { TemplateParameterConstants.SoftwarePartNumberPadded, TemplateParameterIdConstants.SoftwarePartNumberPadded },
            { TemplateParameterConstants.SoftwarePartNumberStringDescription, TemplateParameterIdConstants.SoftwarePartNumberStringDescription },
            { TemplateParameterConstants.SoftwarePartNumberStringDescriptionPadded, TemplateParameterIdConstants.SoftwarePartNumberStringDescriptionPadded },
            { TemplateParameterConstants.SoftwarePartNumberHex, TemplateParameterIdConstants.SoftwarePartNumberHex },
            { TemplateParameterConstants.SoftwarePartNumberHexPadded, TemplateParameterIdConstants.SoftwarePartNumberHexPadded },
            { TemplateParameterConstants.SoftwarePartNumberHexStringDescription, TemplateParameterIdConstants.SoftwarePartNumberHexStringDescription },
            { TemplateParameterConstants.SoftwarePartNumberHexStringDescriptionPadded, TemplateParameterIdConstants.SoftwarePartNumberHexStringDescriptionPadded },

            { TemplateParameterConstants.EcuMessageFullSourceAddressWithName, TemplateParameterIdConstants.EcuMessageFullSourceAddressWithName },
            { TemplateParameterConstants.SusNumber, TemplateParameterIdConstants.SusNumber },
            { TemplateParameterConstants.EcmReFlashSoftwareStringDescription, TemplateParameterIdConstants.EcmReFlashSoftwareStringDescription },
            { TemplateParameterConstants.EcmDestinationAddress, TemplateParameterIdConstants.EcmDestinationAddress },
            { TemplateParameterConstants.EcmIsSecurityConfigured, TemplateParameterIdConstants.EcmIsSecurityConfigured },
            { TemplateParameterConstants.Url, TemplateParameterIdConstants.Url },
            { TemplateParameterConstants.CalibrationIdentifiersDescription, TemplateParameterIdConstants.CalibrationIdentifiersDescription },
            { TemplateParameterConstants.Sid31, TemplateParameterIdConstants.Sid31 },
            { TemplateParameterConstants.FvnStringDescription, TemplateParameterIdConstants.FvnStringDescription },
            { TemplateParameterConstants.OperationTag, TemplateParameterIdConstants.OperationTag },
            { TemplateParameterConstants.OperationGsharp, TemplateParameterIdConstants.OperationGsharp },
            { TemplateParameterConstants.WaitForSessionReset, TemplateParameterIdConstants.WaitForSessionReset },
            { TemplateParameterConstants.OperationCompressionCode, TemplateParameterIdConstants.OperationCompressionCode },
            { TemplateParameterConstants.OperationGlobalNotSupported, TemplateParameterIdConstants.OperationGlobalNotSupported },
            { TemplateParameterConstants.OperationGetConfigId, TemplateParameterIdConstants.OperationGetConfigId },
            { TemplateParameterConstants.OperationGetLastSuccessfulSubscriberId, TemplateParameterIdConstants.OperationGetLastSuccessfulSubscriberId },
            { TemplateParameterConstants.OperationGetProgrammerId, TemplateParameterIdConstants.OperationGetProgrammerId }
        };
    }
}
