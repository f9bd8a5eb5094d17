using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Hands a monitored value to a client: the client's request, the connection, the parameter,
    /// the value, when it was read, whether it is valid, and the evaluator's statistics (or null).
    /// </summary>
    public delegate void ValueUpdatedDelegate(int requestId, int connectionId, int parameterId, object value, DateTime timestamp, bool isValid, object statistics);
}
