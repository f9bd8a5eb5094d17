using System;
using System.Globalization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The log of the operations a feature performs on the ECM: each one is written to the log
    /// file when it begins and when it is committed.
    /// </summary>
    public sealed class OperationLog
    {
        public Operation BeginOperation(string name)
        {
            Operation operation = new Operation(name);
            Logger.Log(MessageType.Info, "Operation " + name + " begun");
            return operation;
        }

        public void CommitOperation(Operation operation)
        {
            operation.Committed = DateTime.Now;
            Logger.Log(MessageType.Info, string.Format(CultureInfo.InvariantCulture, "Operation {0} committed after {1:0} ms",
                operation.Name, (operation.Committed.Value - operation.Begun).TotalMilliseconds));
        }
    }

    /// <summary>
    /// One operation of an OperationLog.
    /// </summary>
    public sealed class Operation
    {
        internal Operation(string name)
        {
            Name = name;
            Begun = DateTime.Now;
        }

        public string Name { get; private set; }

        public DateTime Begun { get; private set; }

        /// <summary>
        /// When the operation was committed; null until then.
        /// </summary>
        public DateTime? Committed { get; internal set; }
    }
}
