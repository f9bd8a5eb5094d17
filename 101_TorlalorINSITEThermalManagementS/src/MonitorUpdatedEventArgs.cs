#region Using Directives

using System;

#endregion Using Directives

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the monitor Updated
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        #region Datamembers
        /// <summary>
        /// Both values stay strings; the model's UpdateMonitorValue receives them unparsed.
        /// </summary>
        private string value;
        /// <summary>
        /// The id is compared against parameter keys such as the feedback tokens, so it must match
        /// their text exactly.
        /// </summary>
        private string parameterId;
        #endregion DataMembers

        #region Properties

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameterId
        /// </summary>
        public string ParameterId
        {
            get
            {
                return this.parameterId;
            }
            set
            {
                this.parameterId = value;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">Id of the parameter</param>
        /// <param name="value">Value of the parameter</param>
        public MonitorUpdatedEventArgs(string parameterId, string value) 
        {
            // Neither argument is checked, so a null id or value is passed on to the model as is.
            this.parameterId = parameterId;
            this.value = value;
        }
        #endregion Constructors
    }
}
