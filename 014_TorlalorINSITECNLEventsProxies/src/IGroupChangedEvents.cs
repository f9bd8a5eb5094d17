namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Common;

    #region GroupChangedEventArgs

    /// <summary>
    /// Defines the content of the GroupChanged event arguments.
    /// </summary>
    [Guid("D50519D5-E9B5-4DF8-90BC-4B21F5B314D1")]
    public sealed class GroupChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupChangedEventArgs"/> class.
        /// </summary>
        /// <param name="groupNum">
        /// The setting group number selected for the GroupChanged event.
        /// </param>
        public GroupChangedEventArgs(int groupNum)
        {
            //// save the input
            this.groupNum = groupNum;
        }

        /// <summary>
        /// Gets the setting group number selected.
        /// </summary>
        public int GroupNum
        {
            // The group number is passed through exactly as the COM caller sent it, with no range
            // check, so handlers must cope with zero, negative or unknown group numbers
            // themselves.
            get { return this.groupNum; }
        }

        /// <summary>
        /// Identifies the setting group number selected.
        /// </summary>
        private int groupNum;
    }

    #endregion

    #region IGroupChangedEvents implementation

    /// <summary>
    /// Defines the content of the IPrefDispEvents interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("2FCB786B-CBA3-46FC-AB15-E21F5E874BAF")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "PInvokes are found only in this class. We do not need impacting all classes by a packed set of PInvokes.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "This naming convention is required to allow use in Jscript.")]
    public sealed class PrefDispEventsProxy : IPrefDispEventsProxy
    {
        #region IPrefDispEvents Members

        /// <summary>
        /// Event raised when the User selects a specific setting group to be active in the preferred display.
        /// </summary>
        public event System.EventHandler<GroupChangedEventArgs> ECMGroupChanged;

        /// <summary>
        /// Event raised when a purge of data is requested.
        /// </summary>
        public event System.EventHandler<PurgeRequestedEventArgs> ECMPurgeRequested;

        /// <summary>
        /// Method called when the User selects a specific setting group to be active in the preferred display.
        /// </summary>
        /// <param name="lGroupNum">The setting group number selected in the preferred display.</param>
        [DispId(1)]
        public void GroupChanged(int lGroupNum)
        {
            //// invoke the event with the setting group number
            this.OnECMGroupChanged(new GroupChangedEventArgs(lGroupNum));
        }

        /// <summary>
        /// Method called when a purge of data is requested.
        /// </summary>
        /// <param name="identifier">The Identifier of the data to be purged.</param>
        /// <param name="path">The path of the data to be purged.</param>
        [DispId(2)]
        public void PurgeRequested(string identifier, string path)
        {
            //// invoke the event with the data to be purged
            this.OnECMPurgeRequested(new PurgeRequestedEventArgs(identifier, path));
        }

        #endregion

        /// <summary>
        /// Invokes the ECM_Group_Changed event.
        /// </summary>
        /// <param name="args">The event argments to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnECMGroupChanged(GroupChangedEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ECMGroupChanged != null)
            {
                //// call the event
                this.ECMGroupChanged(this, args);
            }
        }

        /// <summary>
        /// Invokes the ECM_PurgeRequested event.
        /// </summary>
        /// <param name="args">The event argments to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnECMPurgeRequested(PurgeRequestedEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ECMPurgeRequested != null)
            {
                //// call the event
                this.ECMPurgeRequested(this, args);
            }
        }
    }

    #endregion
}
