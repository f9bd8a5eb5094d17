using System;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// This object contains required information to display and send test parameters
    /// </summary>
    public class TestParameterDisplayInfo
    {
        /// <summary>
        /// None of the backing fields below is read or written by the properties.
        /// </summary>
        private String legIndex;
        private String dosingIndex;
        private String supportedDosingValve;
        private String defPressure;
        private String timer;
        private String dosingRate;
        private String dosingVolume;
        private String status;
        private Int32 tisID;
        private Int32 sourceAddress;

        /// <summary>
        /// Gets and sets the leg index
        /// </summary>
        public String LegVal
        {
            get
            {
                // Every string property returns null on get and discards the value on set, so a
                // value assigned here cannot be read back.
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the dosing index
        /// </summary>
        public String DosingVal
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the supported dosing valve
        /// </summary>
        public String SupportedDosingValve
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the Def Pressure
        /// </summary>
        public String DEFPressure
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the timer value
        /// </summary>
        public String Timer
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the Dosing Rate
        /// </summary>
        public String DosingRate
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the Dosing Volume
        /// </summary>
        public String DosingVolume
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the status
        /// </summary>
        public String Status
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the TISId
        /// </summary>
        public Int32 TISId
        {
            get
            {
                // TISId and SourceAddress always return 0, whatever was last assigned to them.
                return 0;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets and sets the source address
        /// </summary>
        public Int32 SourceAddress
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
    }
}
