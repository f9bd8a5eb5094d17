/*
 * Wraps the ECM's mask override sub-test status, aliased from the INSITE enum, for the page. The
 * model builds one from each answer it reads and passes it in MaskOverrideStatusUpdated.
 * MaskOverrideTestResult then turns it into a StringTokens text.
 */
namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using MaskOverrideStatus = Torlalor.INSITE.CylinderBankCutoutTest.CylinderCutoutMaskOverrideTestStatus;

    /// <summary>
    /// The ECM's answer to the mask override sub-test (Unknown before it ran), and its text.
    /// </summary>
    public class CylinderCutoutMaskOverrideTestStatus
    {
        public CylinderCutoutMaskOverrideTestStatus(MaskOverrideStatus status)
        {
            this.Status = status;
        }

        public MaskOverrideStatus Status { get; private set; }

        public StringTokens MaskOverrideTestResult
        {
            get
            {
                switch (this.Status)
                {
                    case MaskOverrideStatus.INACTIVE:
                        return StringTokens.CutoutInactive;
                    case MaskOverrideStatus.ACTIVE:
                        return StringTokens.CutoutActive;
                    // An interlock answer is shown as the machine being in gear; the deactivate
                    // result's switch has no such case.
                    case MaskOverrideStatus.MACHINEINTERLOCK:
                        return StringTokens.MachineIsInGear;
                    case MaskOverrideStatus.ECMFAULTS:
                        return StringTokens.ActiveFault;
                    case MaskOverrideStatus.NOENGINESPEED:
                        return StringTokens.NoEngineSpeed;
                    // Unknown, the value before the sub-test ran, gives NA, as does any value not
                    // listed above.
                    default:
                        return StringTokens.NA;
                }
            }
        }
    }
}
