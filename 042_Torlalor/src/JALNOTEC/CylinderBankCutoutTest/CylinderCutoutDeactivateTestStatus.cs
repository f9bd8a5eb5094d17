/*
 * Wraps the ECM's deactivate sub-test status, aliased from the INSITE enum, so the page can show
 * it. The model builds one from each answer it reads and passes it in DeactivateTestStatusUpdated.
 * DeactivateTestResult then turns it into a StringTokens text.
 */
namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using DeactivateStatus = Torlalor.INSITE.CylinderBankCutoutTest.CylinderCutoutDeactivateTestStatus;

    /// <summary>
    /// The ECM's answer to the deactivate cutout sub-test (Unknown before it ran), and its text.
    /// </summary>
    public class CylinderCutoutDeactivateTestStatus
    {
        public CylinderCutoutDeactivateTestStatus(DeactivateStatus status)
        {
            this.Status = status;
        }

        public DeactivateStatus Status { get; private set; }

        public StringTokens DeactivateTestResult
        {
            get
            {
                switch (this.Status)
                {
                    case DeactivateStatus.INACTIVE:
                        return StringTokens.CutoutInactive;
                    case DeactivateStatus.ACTIVE:
                        return StringTokens.CutoutActive;
                    case DeactivateStatus.ECMFAULTS:
                        return StringTokens.ActiveFault;
                    // Unknown, the value before the sub-test ran, falls to NA, as does any value
                    // not listed above.
                    default:
                        return StringTokens.NA;
                }
            }
        }
    }
}
