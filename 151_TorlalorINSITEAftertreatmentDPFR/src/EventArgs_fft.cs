using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Defines a class that holds the event arguments for the operation event.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the error passed in. The setter lets a handler replace it after the event has been
        /// raised.
        /// </summary>
        private RunOperationEventError m_Error;

        #region Constructor

        /// <summary>
        /// Creates an instance with the given operation event.
        /// </summary>
        /// <param name="error"> Error event that occurred.</param>
        public RunOperationEventArgs(RunOperationEventError error) 
        {
            m_Error = error;
        }

        #endregion

        #region Properties
     
        /// <summary>
        /// Error event that occurred
        /// </summary>
        public RunOperationEventError Error
        {
            get { return m_Error; }
            set { m_Error = value;}
        }

        #endregion

    }

    /// <summary>
    /// Defines a class that holds the event arguments for the error event.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// Whatever error was supplied; the constructor does not check it for null.
        /// </summary>
        private TestError m_Error;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class ErrorOccurredEventArgs.
        /// </summary>
        /// <param name="error">TestError object</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            m_Error = error;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets TestError object.
        /// </summary>
        public TestError Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }
        #endregion
    }
}
