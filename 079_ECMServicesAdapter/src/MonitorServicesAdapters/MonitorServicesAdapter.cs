using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MonitorServicesAdapters
{
    // Disable NO_USAGE_WARNING
    // It is actually used for late binding by classes dependent on INSITE services.
    /// <summary>
    /// Class that represents an ECM Monitor Services.
    /// Instance of this class is used by program applications for late binding. (i.e. the applications to gather and insert ECM data.)
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.MonitorServices.1")]
    [Guid("91F9FBBB-8391-415E-BAC7-296433497CA5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MonitorServicesAdapter : IMonitorServicesOld
    {
        /// <summary>
        /// The only constructor takes the core collection, so instances are built in managed code
        /// and never activated through the ProgId.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorServices servicesAdaptee;    // INSITE core service wrappee object
        /// <summary>
        /// Keyed by the int monitor service ID that Add returns and that Remove and
        /// get_MonitorService take. Reusing a key replaces the cached wrapper, so one ID maps to at
        /// most one adapter.
        /// </summary>
        private Dictionary<int, MonitorServiceAdapter> monitorServiceWrappers;            // dictionary to store instances of class MonitorServiceAdapter passed with monitorServiceID    

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class MonitorServicesAdapter. 
        /// Initializes the service adaptee and creates a generic dictionary to store the wrappee obects of class MonitorServiceAdapter.
        /// </summary>
        /// <param name="adaptee"> INSITE core service adaptee </param>
        public MonitorServicesAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorServices adaptee)
        {
            servicesAdaptee = adaptee;
            monitorServiceWrappers = new Dictionary<int, MonitorServiceAdapter>();
        }

        /// <summary>
        /// Calls the adaptee method to add a monitor service based on the connection id passed.
        /// </summary>
        /// <param name="connectionID"> ECM Connection Id </param>
        /// <returns> ID representing a monitor service </returns>
        public int Add(string connectionID)
        {
            // The int returned here is the ID that later Remove and get_MonitorService calls pass
            // back.
            MonitorServiceAdapter monitorService = new MonitorServiceAdapter(servicesAdaptee.Add(int.Parse(connectionID)));
            monitorServiceWrappers[monitorService.Id] = monitorService;
            return monitorService.Id;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating the number of monitor services in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return monitorServiceWrappers.Count;
            }
        }

        #endregion

        /// <summary>
        /// Removes the specified monitor service from the collection.
        /// </summary>
        /// <param name="monitorServiceID"> ID representing a monitor service </param>
        public void Remove(int monitorServiceID)
        {
            if (monitorServiceWrappers.Remove(monitorServiceID))
            {
                servicesAdaptee.Remove(monitorServiceID);
            }
        }

        /// <summary>
        /// Returns a wrapper object of class MonitorServiceAdapter for the specified monitor service.
        /// </summary>
        /// <param name="monitorServiceID"> ID representing a monitor service </param>
        /// <returns> Wrapper object of class MonitorServiceAdapter </returns>
        public ECMSERVICESAPILib.IMonitorService get_MonitorService(int monitorServiceID)
        {
            // The get_ prefix matches the COM indexed-property accessor name that
            // IMonitorServicesOld declares. Renaming it breaks that interface mapping. An unknown ID
            // gives null.
            MonitorServiceAdapter monitorService;
            monitorServiceWrappers.TryGetValue(monitorServiceID, out monitorService);
            return monitorService;
        }
    }
}
