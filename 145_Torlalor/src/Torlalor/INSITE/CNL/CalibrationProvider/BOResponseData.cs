/*
 * Holds one response record as plain string fields and exposes it to COM under a fixed GUID.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    /// <summary>
    /// The field order defines the layout COM callers see, so reordering, adding or removing fields
    /// changes the struct's shape for existing clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("F365DC11-BC52-4751-9562-612A1DBDFB45")]
    public struct BOResponseData
    {
        public string ESN;
        public string SmnPidScopeFlag;
        public string ProductId;
        public string EsnExemptionFlag;
        public string EcmSn;
        public string EcmPn;
        public string MessageId;
        public string MessageDesc;
        public string RecommendedBaseCode;
        public string ApprovedBaseCode;
        public string ApprovedEcmCodeFlag;
        public string HardwareUpdateRequiredFlag;
        public string StatusCode;
    }
}
