using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MonitorServicesAdapters
{
    // Disable NO_USAGE_WARNING
    // It is actually used for late binding by classes dependent on INSITE services.
    /// <summary>
    /// Class that represents an ECM Monitor Service.
    /// Instance of this class is used by program applications for late binding. (i.e. the applications to gather and insert ECM data.)
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.MonitorService.1")]
    [Guid("8D75CABF-5A97-4B8E-8232-05A508215E47")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MonitorServiceAdapter : ECMSERVICESAPILib.IMonitorService
    {
        /// <summary>
        /// Neither constructor takes zero arguments, so COM clients cannot create this class from
        /// its ProgId. They only receive instances that managed code has built around an existing
        /// core service.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService serviceAdaptee;  // INSITE core service adaptee
        /// <summary>
        /// The ILog that CreateLog hands out is typed as ECMSERVICESAPILib.ILog, so any wrapper
        /// stored here must implement that COM interface.
        /// </summary>
        private LogAdapter logAdapter;                                                // Log wrapper adapter object
        /// <summary>
        /// Monitors is typed as ECMSERVICESAPILib.IMonitors, so a wrapper kept here must implement
        /// that interface for late-bound callers.
        /// </summary>
        private MonitorsAdapter monitorsWrapper;                                      // Monitors wrapper object

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class MonitorServiceAdapter.
        /// Initializes the adaptee and all the wrappers.
        /// </summary>
        /// <param name="adaptee"> INSITE core service adaptee </param>
        public MonitorServiceAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService adaptee)
        {
            serviceAdaptee = adaptee;
            monitorsWrapper = new MonitorsAdapter(adaptee);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unique identifier for the monitor service.
        /// </summary>
        public int Id
        {
            // With ClassInterfaceType.None, late-bound callers reach this member only through
            // ECMSERVICESAPILib.IMonitorService. A member missing from that interface is invisible
            // to them.
            get
            {
                return serviceAdaptee.Id;
            }
        }

        #endregion

        /// <summary>
        /// Method to create a log object.
        /// </summary>
        /// <returns> The wrapper object of class LogAdapter </returns>
        public ECMSERVICESAPILib.ILog CreateLog()
        {
            logAdapter = new LogAdapter(serviceAdaptee.Logger, serviceAdaptee.Id);
            return logAdapter;
        }

        /// <summary>
        /// Represents a collection of ECM monitors.
        /// </summary>
        public ECMSERVICESAPILib.IMonitors Monitors
        {
            get
            {
                return monitorsWrapper;
            }
        }
    }
}
