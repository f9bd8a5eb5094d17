using System;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.Helper
{
    /// <summary>
    /// A J1939 parameter received on the datalink, as the model hands it to the presenter.
    /// </summary>
    public class DisplayParameterInfoEventArgs : EventArgs
    {
        public DisplayParameterInfoEventArgs(DisplayParameterInformation parameter)
        {
            this.Parameter = parameter;
        }

        public DisplayParameterInformation Parameter { get; private set; }
    }
}
