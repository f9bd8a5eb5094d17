namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using System;
    using MonitorUpdateType = Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.MonitorUpdateType;

    /// <summary>An event args object for a Monitor Updated event.</summary>
    internal class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>The ParameterID related to the Monitorded Updated event.</summary>
        public readonly Int32 ParameterId;

        /// <summary>The Source Address for which the parameter is related.</summary>
        public readonly Int32 SourceAddress;

        /// <summary>The type of Monitor Update.</summary>
        public readonly MonitorUpdateType UpdateType;

        /// <summary>Create an instance of the MonitorUpdateTypeEventArgs.</summary>
        /// <param name="updateType">The type of update.</param>
        /// <param name="parameterId">The ParameterID related to the Monitorded Updated event.</param>
        /// <param name="sourceAddress">The Source Address for which the parameter is related.</param>
        public MonitorUpdatedEventArgs(MonitorUpdateType updateType, Int32 parameterId, Int32 sourceAddress)
        {
            UpdateType = updateType;
            ParameterId = parameterId;
            SourceAddress = sourceAddress;
        }
    }
}
