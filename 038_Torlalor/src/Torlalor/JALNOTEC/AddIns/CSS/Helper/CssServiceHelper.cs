using System;
using System.ServiceProcess;

using ActivityLogging;

namespace Torlalor.JALNOTEC.AddIns.CSS.Helper
{
    public class CssServiceHelper
    {
        private readonly ServiceController _serviceController;
        private string m_ServiceName;
        private ActivityLogger log;
        public string ServiceName
        {
            get { return m_ServiceName; }
            set { m_ServiceName = value; }
        }
        public CssServiceHelper(string serviceName)
        {
            m_ServiceName = serviceName;
            // The controller is bound to the name given here; assigning ServiceName later does not
            // rebind it, so the start, stop and status calls keep using this service.
            _serviceController = new ServiceController(serviceName);
        }

        public ServiceControllerStatus WindowsServiceStatus
        {
            get
            {
                // ServiceController caches Status, so without Refresh this would return the state
                // from the last query.
                _serviceController.Refresh();   // Refrest status of Windows Service
                return _serviceController.Status;
            }
        }

        public bool StartService()
        {
            _serviceController.Refresh();   // Refresh status of Windows Service


            // Start is requested only from Stopped and does not wait for Running; true is returned
            // when a start was requested or the service is already running, otherwise false.
            if (_serviceController.Status == ServiceControllerStatus.Stopped)
            {
                _serviceController.Start();
                return true;
            }
            return _serviceController.Status == ServiceControllerStatus.Running;
        }

        public void StopService()
        {
            _serviceController.Refresh();   // Refresh status of Windows Service

            if (_serviceController.Status == ServiceControllerStatus.Running)
            {
                _serviceController.Stop();
                // Waits up to 15 seconds for the stop to finish; if it does not, WaitForStatus
                // throws System.ServiceProcess.TimeoutException to the caller.
                _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(15));
            }
        }
    }
}
