namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Common;

    #region ToolSecurityEventArgs

    /// <summary>
    /// Defines the content of the WorkOrders ToolSecurity Event argument.
    /// </summary>
    [Guid("F0524D9E-D569-4A67-87DA-ECB688EEB81A")]
    public sealed class ToolSecurityEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolSecurityEventArgs"/> class.
        /// </summary>
        /// <param name="bstrToolLevel">
        /// The Name of the Tool Level.
        /// </param>
        public ToolSecurityEventArgs(string bstrToolLevel)
        {
            //// save the input
            this.toolLevel = bstrToolLevel;
        }

        /// <summary>
        /// Gets the name of the tool level.
        /// </summary>
        public string ToolLevel
        {
            // The level name is kept exactly as the COM caller supplied it, possibly null or
            // empty, and no comparison against known levels is made at this point.
            get { return this.toolLevel; }
        }

        /// <summary>
        /// Identifies the ToolLevel parameter.
        /// </summary>
        private string toolLevel;
    }

    #endregion

    #region IToolSecurityEvents implementation

    /// <summary>
    /// Defines the content of the IToolSecurityEvents interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("5C66782E-2448-4858-9EA4-DD3BFA5F81DD")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "PInvokes are found only in this class. We do not need impacting all classes by a packed set of PInvokes.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "This naming convention is required to allow use in Jscript.")]
    public sealed class ToolSecurityEventsProxy : IToolSecurityEventsProxy
    {
        #region IToolSecurityEvents Members

        /// <summary>
        /// Event raised when the ToolLevel is changed.
        /// </summary>
        public event System.EventHandler<ToolSecurityEventArgs> ECMToolLevelChanged;

        /// <summary>
        /// Method called when the Tool level is changed.
        /// </summary>
        /// <param name="bstrToolLevel">The ToolLevel of the data being changed.</param>
        [DispId(1)]
        public void ToolLevelChanged(string bstrToolLevel)
        {
           //// invoke the event with the level of the tool.
            this.OnECMToolLevelChanged(new ToolSecurityEventArgs(bstrToolLevel));
        }

        #endregion

        /// <summary>
        /// Invokes the ECM_ToolLevelChanged event.
        /// </summary>
        /// <param name="args">The event argments to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnECMToolLevelChanged(ToolSecurityEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ECMToolLevelChanged != null)
            {
                //// call the event
                this.ECMToolLevelChanged(this, args);
            }
        }
    }

    #endregion
}
