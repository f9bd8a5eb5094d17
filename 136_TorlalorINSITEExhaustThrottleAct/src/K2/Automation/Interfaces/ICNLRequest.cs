using System;
using System.Collections;
using System.Collections.Generic;
using Torlalor.K2.Automation.Common;

namespace Torlalor.K2.Automation.Interfaces
{
    /// <summary>
    /// The request of a CNL item, which runs as an operation of the kernel.
    /// </summary>
    public interface ICNLRequest
    {
        /// <summary>
        /// Queues the request on the handler, which runs it through the kernel's operations
        /// service: its output items go to handleOutput, its error to handleError.
        /// </summary>
        void ExecuteByOperation(IInsite kernel, IQueuedHandler handler,
            Func<Dictionary<string, IList>, bool> handleOutput, Func<Dictionary<string, object>, bool> handleError);
    }
}
