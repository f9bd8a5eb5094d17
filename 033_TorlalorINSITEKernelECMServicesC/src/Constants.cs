using System;
using System.Linq;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>
    /// This class contains constant values used by Core II ECM API Layers.
    /// </summary>
    public abstract class Constants
    {
        /// <summary>
        /// Unit family for HH:MM:SS. This is used to set unit family on RTC parameters.
        /// </summary>
        public const int UnitFamilyHHMMSS = 30;

        /// <summary>
        /// Unit family for HHHHHH:MM. This is used to set unit family on RTC parameters.
        /// </summary>
        public const int UnitFamilyHHHHHHMM = 167;

        /// <summary>
        /// Unit family for HHHHHH:MM:SS. This is used to set unit family on RTC parameters.
        /// </summary>
        public const int UnitFamilyHHHHHHMMSS = 175;

        /// <summary>
        /// String that is displayed for a parameter value for which an enumeration is not available.
        /// </summary>
        public const int EnumerationNotAvailable = 101;

        /// <summary>
        /// String that is displayed for a parameter value for which an enumeration is not applicable.
        /// </summary>
        public const int EnumerationNotApplicable = 2005;

        /// <summary>
        /// String that is displayed for a parameter value for which an enumeration is not set (UI can either display No Action or leave blank).
        /// Used when the parameter value is 0xFFFFFFFF.
        /// </summary>
        public const int EnumerationNotSet = 2006;

        /// <summary>
        /// String that is displayed for a parameter raw value which is not available for Core II.
        /// </summary>
        public const int RawValueNotAvailable = 0;

        /// <summary>
        /// Unit family for MM:SS. This is used to pass as a parameter to AL API function while creating Display parameter.
        /// </summary>
        public const int UnitFamilyMMSS = 27;

        /// <summary>
        /// Unit family for HH:MM. This is used to pass as a parameter to AL API function while creating Display parameter.
        /// </summary>
        public const int UnitFamilyHHMM = 26; 
                
        /// <summary>
        /// Constant to specify Good state of Core II Real Time Clock.
        /// </summary>
        public const int GoodStateRTC = 0;

        /// <summary>
        /// Constant to specify Bad state of Core II Real Time Clock.
        /// </summary>
        public const int BadStateRTC = -1;

        /// <summary>
        /// Constant value used to set enable through write token for RTC on Core II
        /// </summary>
        public const int RealTimeClockEnableTokenCoreII = 16792743;

        /// <summary>
        /// Constant value used to set enable through  write token for RTC on Core II
        /// </summary>
        public const int ECMRealTimeTokenCoreII = 16786075;

        /// <summary>
        /// Constant value used to set enable through write token for RTC on Core I
        /// </summary>
        public const int RTCConversionEnableTokenCoreI = 22371;

        /// <summary>
        /// Constant value used to set enable through write token for RTC on Core I Rev B and below  for ECM  time set 
        /// </summary>
        public const int ECMTimeStateCoreI = 15210;
                
        /// <summary>
        /// Raw value for Enable of RTC
        /// </summary>
        public const int RawValueForEnable = 1;

        /// <summary>
        /// Raw value for Disable of RTC
        /// </summary>
        public const int RawValueForDisable = 0;

        /// <summary>
        /// Constant Values used in Encrypt and Decrypt methods.
        /// </summary>
        public static int ASCII_CHAR_START_INDEX = 0;
        
        /// <summary>
        /// Constant Values used in Encrypt and Decrypt methods.
        /// </summary>
        public static int KEY = 37;
        
        /// <summary>
        /// Constant Values used in Encrypt and Decrypt methods.
        /// </summary>
        public static int ASCII_CHAR_COUNT = 255;

        /// <summary>
        /// Supported TIS ID parameter
        /// </summary>
        public const string LOGICAL_SUPPORTED_TIS_ID_TOKEN = "1020382";

        /// <summary>
        /// Unit family for Frequency, in Hertz. 
        /// </summary>
        public const int UnitFamilyFrequency = 40;

        /// <summary>
        /// Unit ID to use for frequency that is returned from the CAN Inversion Service.
        /// </summary>
        public const int UnitIDFrequencyInversion = 251;

        /// <summary>
        /// Broadcast source address.
        /// </summary>
        public const int BroadcastSourceAddress = -1;
    }
}
