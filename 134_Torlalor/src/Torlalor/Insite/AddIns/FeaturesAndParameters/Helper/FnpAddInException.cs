namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Helper
{
    #region using directives
    using System;
    #endregion using directives

    /// <summary>
    /// Base exception class for all the exceptions used in the FnPAddIn.DLL
    /// </summary>
    [Serializable]
    public class FnPAddInException : ApplicationException
    {
        #region static constructor initialization

        /// <summary>
        /// initializing constructor
        /// </summary>
        static FnPAddInException()
        {
        }

        #endregion

        #region --Constructor--
        /// <summary>
        /// Default constructor for FnPAddInException class
        /// </summary>
        public FnPAddInException() : base() { }

        /// <summary>
        /// Constructor for FnPAddInException class
        /// </summary>
        /// <param name="message">Exception message</param>
        public FnPAddInException(string message) : base(message) { }

        /// <summary>
        /// Constructor for FnPAddInException class
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public FnPAddInException(string message, Exception innerException) : base(message, innerException) { }

        #endregion
    }
}
