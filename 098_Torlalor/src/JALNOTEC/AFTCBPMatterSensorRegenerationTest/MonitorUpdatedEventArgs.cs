using System;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// Event arguments carrying an updated monitor value.
   /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both the value and the parameter id are held as strings, so any numeric parsing is left
        /// to the receiver.
        /// </summary>
        private string value;
        private string parameterId;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

      /// <summary>
      /// Gets or sets the parameter id.
      /// </summary>
      /// <value>
      /// The parameter id.
      /// </value>
      public string ParameterId
        {
            get { return this.parameterId; }
            set { this.parameterId = value; }
        }

      /// <summary>
      /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
      /// </summary>
      /// <param name="parameterId">The parameter id.</param>
      /// <param name="value">The value.</param>
      public MonitorUpdatedEventArgs(string parameterId, string value)
            : base()
        {
            this.value = value;
            this.parameterId = parameterId;
        }
    }
}
