namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using Torlalor.INSITE.CNL.Errors;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// This Class used to store the preserved data to initialize the instant service.
    /// </summary>
    public class InitArgs : System.EventArgs {
        #region 
        /// <summary>
        /// The three values are set once in the constructor and only read afterwards, so the args
        /// keep whatever the sender passed in.
        /// </summary>
        private string m_regKeyPath;
        private IErrorDisplay m_errorDisplay;
        /// <summary>
        /// The kernel is kept as a plain object because it arrives as a COM object and is passed on
        /// without being cast here.
        /// </summary>
        private object m_kernel;
        #endregion

        /// <summary>
        /// to initial the Error display object,Kernel object and Registry Path
        /// </summary>
        /// <param name="regKeyPath">Registry Path</param>
        /// <param name="errorDisplay">Error Display Object</param>
        /// <param name="kernel">Kernel Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel) {
            // No argument is checked, so a null registry path, error display or kernel is stored
            // as is and shows up as null to the receiver.
            m_regKeyPath = regKeyPath;
            m_errorDisplay = errorDisplay;
            m_kernel = kernel;
        }

        /// <summary>
        /// Get the Registry Path
        /// </summary>
        public string RegKeyPath {
            // NoInlining is applied to every member of these types, so each accessor stays a
            // separate method call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_regKeyPath;
            }
        }

        /// <summary>
        /// Get the Error Display object
        /// </summary>
        public IErrorDisplay ErrorDisplay {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_errorDisplay;
            }
        }

        /// <summary>
        /// Get the Kernel object
        /// </summary>
        public object Kernel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_kernel;
            }
        }
    }

}
