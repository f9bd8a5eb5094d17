using System;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    //Name:RunOperationEventArgs
    //@Purpose:To hold the error information of the OperationRun event.
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError m_Error;

        /// <summary>
        /// Name: Error
        /// </summary>
        public RunOperationEventError Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        /// <summary>
        /// Name: RunOperationEventArgs
        /// </summary>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            m_Error = error;
        }
    }
}
