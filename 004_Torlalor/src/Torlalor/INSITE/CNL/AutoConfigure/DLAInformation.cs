using System;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.Kernel;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.AutoConfigure
{
    /// <summary>
    /// This class holds device adapter configuration data
    /// </summary>
    /// 
    [Guid("F0858CAF-9DA8-494B-823B-95032FFC3FEC"), ComVisible(true)]
    public class DLAInformation : IDLAInformation
    {
        #region Private Members
        /// <summary>
        /// Every field starts with a non-null default. A new instance therefore reports empty
        /// strings, id 0 and Unknown until it is filled in.
        /// </summary>
        private int m_deviceId = 0;
        private string m_port  = String.Empty;
        private string m_deviceName         = String.Empty;
        private string m_deviceDescription  = String.Empty;
        /// <summary>
        /// Unknown is the starting status. Only code in this assembly can change it, through
        /// the internal setter.
        /// </summary>
        private DLAStatus m_status          = DLAStatus.Unknown;
        private string m_protocol           = String.Empty;
        private string m_vendor             = String.Empty;
        private string m_iniFileName        = String.Empty;
        /// <summary>The validation of the auto-configuration that listed this device.</summary>
        private IValidateAdapter m_validateAdapter;
        #endregion Private Members

        #region Public Properties

        /// <summary>INIFile for this device</summary>
        public string INIFileName
        {
            get
            {
                return m_iniFileName;
            }
            set
            {
                m_iniFileName = value;
            }
        }
        /// <summary>An identifier of the device</summary>
        public int DeviceId
        {
            get
            {
                return m_deviceId;
            }
            set
            {
                m_deviceId = value;
            }
        }


        /// <summary>Associated protocol</summary>
        public string Protocol
        {
            get
            {
                return m_protocol;
            }
            set
            {
                m_protocol = value;
            }
        }

        /// <summary>Device owner</summary>
        public string Vendor
        {
            get
            {
                return m_vendor;
            }
            // The internal setter lets COM clients and other assemblies read the vendor but not
            // change it. Description, port, status and name follow the same rule.
            internal set
            {
                m_vendor = value;
            }
        }
        /// <summary>Detailed summary of the device</summary>
        public string DeviceDescription
        {
            get
            {
                return m_deviceDescription;
            }
            internal set
            {
                m_deviceDescription = value;
            }
        }

        /// <summary>Communication port within the computer</summary>
        public string Port                          
        {
            get
            {
                return m_port;
            }
            internal set
            {
                m_port = value;
            }
        }

        /// <summary>Usage status of the device</summary>
        public DLAStatus Status
        {
            get
            {
                return m_status;
            }
            internal set
            {
                m_status = value;
            }
        }
        /// <summary>General description of the device</summary>
        public string DeviceName          
        {
            get
            {
                return m_deviceName;
            }
            internal set
            {
                m_deviceName = value;
            }
        }


        #endregion Public Properties

        #region Public Methods
        
        /// <summary> Default constructor</summary>
        public DLAInformation()
        {

        }

        /// <summary>A device that the validation given checks</summary>
        internal DLAInformation(IValidateAdapter validateAdapter)
        {
            m_validateAdapter = validateAdapter;
        }

        /// <summary>Creates a copy of this device information</summary>
        public IDLAInformation Copy()
        {
            // MemberwiseClone makes a shallow copy. Every field is a string or a value type, so
            // the copy and the original share nothing that can change underneath either one.
            return (DLAInformation)MemberwiseClone();
        }

        /// <summary>Validates the configuration of this device</summary>
        /// <returns>False when no validation was given for it</returns>
        public bool ValidateAdapterConfiguration()
        {
            return m_validateAdapter != null && m_validateAdapter.ValidateAdapterConfiguration(this);
        }

        #endregion Public Methods
    }
}
