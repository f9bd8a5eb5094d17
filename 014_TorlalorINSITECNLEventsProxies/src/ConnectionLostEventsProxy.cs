namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Common;
    using CONMANEVENTSLib;

    #region IConnectionLostEvents implementation

    /// <summary>
    /// Defines the content of the IConnectionLostEvents interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("925DEB66-182C-4BFE-B468-F7A9760FD8AA")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "PInvokes are found only in this class. We do not need impacting all classes by a packed set of PInvokes.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "This naming convention is required to allow use in Jscript.")]
    public sealed class ConnectionLostEventsProxy : IConnectionLostEventsProxy
    {
        #region IConnectionLostEvents Members

        /// <summary>
        /// Event raised when the INSITE Connection Manager detects that its connection to the ECM has been interrupted.
        /// </summary>
        public event System.EventHandler ECMConnectionInterrupted;

        /// <summary>
        /// Event raised when the INSITE Connection Manager detects that its connection to the ECM has been restored.
        /// </summary>
        public event System.EventHandler ECMConnectionRestored;

        /// <summary>
        /// Method called when the connection (to the ECM) is interrupted.
        /// </summary>
        [DispId(1)]
        public void ConnectionInterrupted()
        {
            // Both COM entry points pass the shared EventArgs.Empty instance, since these
            // notifications carry no data; handlers must not expect a fresh object per call or
            // store state on it.
            this.OnECMConnectionInterrupted(EventArgs.Empty);
        }

        /// <summary>
        /// Method called when the ECM connection is restored.
        /// </summary>
        [DispId(2)]
        public void ConnectionRestored()
        {
            // DispId 2 binds this method to the second member of the COM event interface;
            // renumbering or swapping it with ConnectionInterrupted would deliver restore
            // notifications as interruptions.
            this.OnECMConnectionRestored(EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Invokes the ECMConnectionInterrupted
        /// </summary>
        /// <param name="args">The event arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnECMConnectionInterrupted(EventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ECMConnectionInterrupted != null)
            {
                // call the event
                this.ECMConnectionInterrupted(this, args);
            }
        }

        /// <summary>
        /// Invokes the ECMConnectionRestored
        /// </summary>
        /// <param name="args">The event arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnECMConnectionRestored(EventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ECMConnectionRestored != null)
            {
                // call the event
                this.ECMConnectionRestored(this, args);
            }
        }
    }

    #endregion
}
