using System;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// The context of the calls on one thread; its id ties tracked events together.
    /// </summary>
    internal class CallContext
    {
        [ThreadStatic]
        private static CallContext current;

        public readonly Guid id = Guid.NewGuid();

        public static CallContext Current
        {
            get { return current ?? (current = new CallContext()); }
        }
    }
}
