/*
 * Carries one AftertreatmentDPFRestrictionTestError value to handlers of an error event. The
 * constructor sets it, and the writable Error property lets any holder of the instance replace it
 * later.
 */
using System;
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{

    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// The only constructor always overwrites this initial default value.
        /// </summary>
        private AftertreatmentDPFRestrictionTestError error = default(AftertreatmentDPFRestrictionTestError);

        public AftertreatmentDPFRestrictionTestError Error
        {
            get
            {
                return this.error;
            }

            set
            {
                this.error = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(AftertreatmentDPFRestrictionTestError error)
        {
            this.error = error;
        }
    }
}
