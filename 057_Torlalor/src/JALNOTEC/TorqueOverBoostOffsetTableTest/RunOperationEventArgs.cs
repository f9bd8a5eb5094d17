/*
 * Carries a RunOperationEventError to handlers of a run-operation event; the constructor stores it
 * and the Error property can later read or replace it.
 */
using System;
using Torlalor.JALNOTEC.MessageLogger;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Factory;
using ADDINFACTORYAPILib;
using ECMSERVICESAPILib;
 
namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
    public class RunOperationEventArgs : EventArgs
    {
        //	RunOperation Event Arguments
        private RunOperationEventError m_error;
        public RunOperationEventError Error
        {
            get { return m_error; }
            set { m_error = value; }
        }
        /// <summary>
        /// No check is made on the argument, so a null error is stored as given.
        /// </summary>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            m_error = error;
        }
    }
}
