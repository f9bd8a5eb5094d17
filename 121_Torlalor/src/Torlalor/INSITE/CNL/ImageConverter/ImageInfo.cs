/*
 * Holds the data for one image: string header values such as tool, job and version details, plus
 * references to the parameter, operation, device, log, calibration and J1939 sections. Every
 * property passes straight through to its field, with no validation, parsing or defaulting, so
 * every value starts null and callers decide how to read it. Several header names match attribute
 * constants in Constants, such as ImageVersion, SysType, DetectType, ModType and CanWrite.
 */
using System;

namespace Torlalor.INSITE.CNL.ImageConverter
{
	public class ImageInfo
	{
		string toolInstance;
		string GTIS_Level;
		string pcfgVersion;
		string cssJobID;
		/// <summary>
		/// Kept as text like every other header value, so whatever form this flag takes is left to
		/// the code that reads it.
		/// </summary>
		string isTempCSSJobID;
		string customerServiceLocation;
		string torlalorServiceProviderCode;
		string imageVersion;
		string sysType;
		string fileFormatVersion;
		string detectType;
		string modType;
		/// <summary>
		/// Stored as a string rather than a bool, so any comparison against it has to match the
		/// exact text the caller put in.
		/// </summary>
		string canWrite;
		/// <summary>
		/// The section objects below are references that stay null until assigned, so code that
		/// walks an ImageInfo has to check each one before reading its lists.
		/// </summary>
		Parameters parameters;
		Operations operations;
		OtherDevices otherDevices;
		OBDLogs obdLogs;
        CalibrationVerificationNumber calibrationVerificationNumber;
		J1939PGNDMInfo pgn;

        /// <summary>
        /// Tool Instance 
        /// </summary>
        public string ToolInstance
        {
            get { return toolInstance; }
            set { toolInstance = value; }
        }

        /// <summary>
        /// GTIS Level 
        /// </summary>
        public string GTISLevel
        {
            // The backing field is named GTIS_Level while the property is GTISLevel, so code that
            // reflects over fields and properties sees different names.
            get { return GTIS_Level; }
            set { GTIS_Level = value; }
        }

        /// <summary>
        /// PCFG Version
        /// </summary>
        public string PCFGVersion
        {
            get { return pcfgVersion; }
            set { pcfgVersion = value; }
        }

        /// <summary>
        /// CSS Job ID
        /// </summary>
        public string CSSJobID
        {
            get { return cssJobID; }
            set { cssJobID = value; }
        }

        /// <summary>
        /// Is Temporary CSS Job ID
        /// </summary>
        public string IsTempCSSJobID
        {
            get { return isTempCSSJobID; }
            set { isTempCSSJobID = value; }
        }

        /// <summary>
        /// Customer Service Location
        /// </summary>
        public string CustomerServiceLocation
        {
            get { return customerServiceLocation; }
            set { customerServiceLocation = value; }
        }

        /// <summary>
        /// Torlalor Service Provider Code
        /// </summary>
        public string TorlalorServiceProviderCode
        {
            get { return torlalorServiceProviderCode; }
            set { torlalorServiceProviderCode = value; }
        }

        /// <summary>
        /// Image Version 
        /// </summary>
        public string ImageVersion
        {
            get { return imageVersion; }
            set { imageVersion = value; }
        }

        /// <summary>
        /// Sys Type 
        /// </summary>
        public string SysType
        {
            get { return sysType; }
            set { sysType = value; }
        }

        /// <summary>
        /// File Format Version 
        /// </summary>
        public string FileFormatVersion
        {
            get { return fileFormatVersion; }
            set { fileFormatVersion = value; }
        }

        /// <summary>
        /// Detect Type 
        /// </summary>
        public string DetectType
        {
            get { return detectType; }
            set { detectType = value; }
        }

        /// <summary>
        /// Mod Type 
        /// </summary>
        public string ModType
        {
            get { return modType; }
            set { modType = value; }
        }

        /// <summary>
        /// Can Write 
        /// </summary>
        public string CanWrite
        {
            get { return canWrite; }
            set { canWrite = value; }
        }

        /// <summary>
        /// parameters
        /// </summary>
        public Parameters Parameters
        {
            get { return parameters; }
            // Stores the caller's reference, so later changes the caller makes to that Parameters
            // object show through this property.
            set { parameters = value; }
        }

        /// <summary>
        /// operations
        /// </summary>
        public Operations Operations
        {
            get { return operations; }
            set { operations = value; }
        }
        
        
        /// <summary>
        /// otherDevices
        /// </summary>
        public OtherDevices OtherDevices
        {
            get { return otherDevices; }
            set { otherDevices = value; }
        }
        
        /// <summary>
        /// obdLogs
        /// </summary>
        public OBDLogs OBDLogs
        {
            get { return obdLogs; }
            set { obdLogs = value; }
        }

        /// <summary>
        /// calibrationVerificationNumber
        /// </summary>
        public CalibrationVerificationNumber CalibrationVerificationNumber
        {
            get { return calibrationVerificationNumber; }
            set { calibrationVerificationNumber = value; }
        }

        /// <summary>
        /// J1939 PGNDM Information
        /// </summary>
        public J1939PGNDMInfo PGN
        {
            // Returns the J1939PGNDMInfo wrapper, whose list is exposed as ParameterList, unlike
            // CalibrationVerificationNumber, which names its list Parameter.
            get { return pgn; }
            set { pgn = value; }
        }
    }
}
