using System;

namespace Torlalor.INSITE.CNL.Common.Exceptions
{
    /// <summary>
    /// A configuration file that cannot be read or holds nothing for what is asked of it.
    /// </summary>
    [Serializable]
    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message) : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
