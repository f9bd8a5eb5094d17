/*
 * Describes one ECM to COM callers as read-write properties: an integer source address plus
 * product, part, ECM code, serial and VIN strings.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    [ComVisible(true)]
    [Guid("436D4006-8136-48AC-A5AF-A397B586BA3E")]
    public interface IECMInformation
    {
        int SourceAddress { get; set; }
        string ProductId { get; set; }
        string PartNumber { get; set; }
        string ECMCode { get; set; }
        string SerialNumber { get; set; }
        string VIN { get; set; }
    }
}
