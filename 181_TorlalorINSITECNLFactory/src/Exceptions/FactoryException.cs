namespace Torlalor.INSITE.CNL.Factory.Exceptions
{
    using System;

    /// <summary>
    /// The factory cannot create an object: no class answers to the name or id asked for, or the
    /// class does not offer the interface version asked for.
    /// </summary>
    [Serializable]
    public class FactoryException : Exception
    {
        public FactoryException(string message)
            : base(message)
        {
        }

        public FactoryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
