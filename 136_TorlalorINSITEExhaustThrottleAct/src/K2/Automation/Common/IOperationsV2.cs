using System;
using System.Collections.Generic;

namespace Torlalor.K2.Automation.Common
{
    /// <summary>
    /// Runs the ECM's operations; a run's result comes back only through its two callbacks.
    /// </summary>
    public interface IOperationsV2
    {
        /// <summary>
        /// Runs the operation with its parameters on the ECM: its success goes to handleOutput,
        /// the output items under their names (each a list of items); a failure to handleError,
        /// the error under "Error" (an IError). Each callback answers whether it expects more.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="ecu">The ECU's data service to run it through; null: the kernel's ECU.</param>
        /// <param name="parameters">The operation's input parameters.</param>
        /// <param name="handleOutput">Takes the output of a success.</param>
        /// <param name="handleError">Takes the error of a failure.</param>
        void RunOperation(OperationKey operation, object ecu, OperationParameter[] parameters,
            Func<Dictionary<string, object>, bool> handleOutput, Func<Dictionary<string, object>, bool> handleError);
    }
}
