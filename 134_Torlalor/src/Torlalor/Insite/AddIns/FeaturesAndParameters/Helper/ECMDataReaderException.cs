namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Helper
{
    #region using directives
    using System;
    #endregion using directives

    /// <summary>
    /// Exception class for ECM Data Reader.
    /// </summary>
    [Serializable]
    public class ECMDataReaderException : FnPAddInException
    {
        #region static constructor initialization

        /// <summary>
        /// initializing constructor
        /// </summary>
        static ECMDataReaderException()
        {
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for ECMDataReaderException class
        /// </summary>
        public ECMDataReaderException() : base() { }

        /// <summary>
        /// Constructor for ECMDataReaderException class
        /// </summary>
        /// <param name="message">Exception message</param>
        public ECMDataReaderException(string message) : base(message) { }

        /// <summary>
        /// Constructor for ECMDataReaderException class
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public ECMDataReaderException(string message, Exception innerException) : base(message, innerException) { }
        #endregion
    }
}
