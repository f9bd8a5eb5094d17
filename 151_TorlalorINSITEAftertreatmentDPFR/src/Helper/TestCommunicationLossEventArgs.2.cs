using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper
{
    //This class is Used to Subscribe CommunicationLoss Event.
    public class TestCommunicationLossEventArgs : EventArgs
    {


        //This Constructor used to Set Communication Loss flag
        public TestCommunicationLossEventArgs(bool isCommunicationLoss)
        {
            // Get-only property means the flag cannot change after construction, so all
            // subscribers receive the value chosen when the event was raised.
            this.IsCommunicationLoss = isCommunicationLoss;
        }

        //This Property is get the value of CommunicationLoss 
        public bool IsCommunicationLoss { get;  }
    }
}
