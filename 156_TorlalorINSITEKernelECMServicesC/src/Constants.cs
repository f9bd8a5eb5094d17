using System;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    #region Public Classes
    /// <summary>
    /// This class declares some global variables as constants
    /// </summary>
    public abstract class Constants
    {
        #region Constants

        /// <summary>
        /// A constant name set to 30
        /// </summary>
        public const int UnitFamilyHHMMSS = 30;
        /// <summary>
        /// A constant name set to 167
        /// </summary>
        public const int UnitFamilyHHHHHHMM = 167;
        /// <summary>
        /// A constant name set to 175
        /// </summary>
        public const int UnitFamilyHHHHHHMMSS = 175;
        /// <summary>
        /// A constant name set to 1001 
        /// </summary>
        public const int EnumerationNotAvailable = 1001;
        /// <summary>
        /// A constant name set to 1002 as default not available set from ECM Info
        /// </summary>
        public const int EnumerationNotSet = 1002;
        /// <summary>
        /// A constant to indicate raw value not available
        /// </summary>
        public const int RawValueNotAvailable = 0;
        /// <summary>
        /// A constant name set to 27
        /// </summary>
        public const int UnitFamilyMMSS = 27;
        /// <summary>
        /// A constant name set to 26 
        /// </summary>
        public const int UnitFamilyHHMM = 26;
        // above two are UNIT FAMILIES DEFINED IN A.11.6 OF SAE STD J1939-73 DOCUMENTATION
        public const Int32 RTCConversionEnableTokenCoreI = 22371;
        /// <summary>
        /// A constant containing the value of 15210 used to define the ECM Time state
        /// </summary>
        public const Int32 ECMTimeStateCoreI = 15210;
        /// <summary>
        /// A constant containing the value of 0
        /// </summary>
        public const Int32 GoodStateRTC = 0;
        /// <summary>
        /// A constant containing the value of -1
        /// </summary>
        public const Int32 BadStateRTC = -1;
        /// <summary>
        /// A constant named RawValueForEnable
        /// </summary>
        public const int RawValueForEnable = 0x01;
        /// <summary>
        /// A constant named RawValueForDisable
        /// </summary>
        public const int RawValueForDisable = 0x00;
        // above two are  defined in  configuration mode of IED-646
        // Field 4 Byte 1  TIME STATE Options for ECM Document
        /// <summary>
        /// A variable named ASCII_CHAR_START_INDEX set to zero (0)
        /// </summary>
        public static int ASCII_CHAR_START_INDEX = 0;
        /// <summary>
        /// A variable named KEY set to 37
        /// </summary>
        public static int KEY = 37;
        /// <summary>
        /// A variable named ASCII_CHAR_COUNT set to 255 to return a value
        /// </summary>
        public static int ASCII_CHAR_COUNT = 255;
        /// <summary>
        /// Logical supported TIS ID that is defined in parameterValues.xml
        /// </summary>
        public const string LOGICAL_SUPPORTED_TIS_ID_TOKEN = "1020382";

        #endregion
    }

    #endregion
}
