using System;

namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Marks an assembly for the message logger: its id, its name and the oldest logger version it
    /// works with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class HLAssemblyAttribute : Attribute
    {
        public HLAssemblyAttribute(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public string MinimumMessageLoggerVersion { get; set; }
    }
}
