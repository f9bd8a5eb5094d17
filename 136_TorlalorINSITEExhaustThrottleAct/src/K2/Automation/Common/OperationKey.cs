using System;

namespace Torlalor.K2.Automation.Common
{
    /// <summary>
    /// The reference of an operation of the ECM: its id in the kernel's metadata (the ECM knows it
    /// by the name the metadata gives) and the type of the item its success gives, which reads the
    /// operation's output values in the order the ECM gives them.
    /// </summary>
    public class OperationKey
    {
        public OperationKey(int id, Type outputType)
        {
            Id = id;
            OutputType = outputType;
        }

        public int Id { get; }

        public Type OutputType { get; }
    }
}
