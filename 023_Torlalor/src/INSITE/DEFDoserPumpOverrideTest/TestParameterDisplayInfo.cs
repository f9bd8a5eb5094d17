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
                return legIndex;
            }
            set
            {
                legIndex = value;
            }
        }
        /// <summary>
        /// Gets and sets the dosing index
        /// </summary>
        public String DosingVal
        {
            get
            {
                return dosingIndex;
            }
            set
            {
                dosingIndex = value;
            }
        }
        /// <summary>
        /// Gets and sets the supported dosing valve
        /// </summary>
        public String SupportedDosingValve
        {
            get
            {
                return supportedDosingValve;
            }
            set
            {
                supportedDosingValve = value;
            }
        }
        /// <summary>
        /// Gets and sets the Def Pressure
        /// </summary>
        public String DEFPressure
        {
            get
            {
                return defPressure;
            }
            set
            {
                defPressure = value;
            }
        }
        /// <summary>
        /// Gets and sets the timer value
        /// </summary>
        public String Timer
        {
            get
            {
                return timer;
            }
            set
            {
                timer = value;
            }
        }
        /// <summary>
        /// Gets and sets the Dosing Rate
        /// </summary>
        public String DosingRate
        {
            get
            {
                return dosingRate;
            }
            set
            {
                dosingRate = value;
            }
        }
        /// <summary>
        /// Gets and sets the Dosing Volume
        /// </summary>
        public String DosingVolume
        {
            get
            {
                return dosingVolume;
            }
            set
            {
                dosingVolume = value;
            }
        }
        /// <summary>
        /// Gets and sets the status
        /// </summary>
        public String Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        /// <summary>
        /// Gets and sets the TISId
        /// </summary>
        public Int32 TISId
        {
            get
            {
                return tisID;
            }
            set
            {
                tisID = value;
            }
        }
        /// <summary>
        /// Gets and sets the source address
        /// </summary>
        public Int32 SourceAddress
        {
            get
            {
                return sourceAddress;
            }
            set
            {
                sourceAddress = value;
            }
        }
    }
}
