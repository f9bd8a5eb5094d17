/*
 * Carries one AftertreatmentDPFRestrictionTestStatus value to handlers of a test status update.
 * The constructor sets it, and the Status property lets any holder of the instance read or replace
 * it afterwards.
 */
using System;
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{

    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private AftertreatmentDPFRestrictionTestStatus status;

        public AftertreatmentDPFRestrictionTestStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TestStatusUpdatedEventArgs(AftertreatmentDPFRestrictionTestStatus status)
        {
            this.status = status;
        }
    }
}
