using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper
{
    //This class is Used to Subscribe CommunicationLoss Event.
    public class TestCommunicationLossEventArgs : EventArgs
    {


        //This Constructor used to Set Communication Loss flag
        public TestCommunicationLossEventArgs(bool isCommunicationLoss)
        {
            // The flag is fixed here because the property is get-only, so every listener sees the
            // same value the sender passed when raising the event.
            this.IsCommunicationLoss = isCommunicationLoss;
        }

        //This Property is get the value of CommunicationLoss 
        public bool IsCommunicationLoss { get;  }
    }
}
