/*
 * Plain data holder for identification values of an engine control module, such as its ID, status,
 * boot loader and calibration versions, part number and byte order.
 */
using System.Xml.Serialization;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public class ECUIdentifyInfo
    {
        /// <summary>
        /// Engine Control Module ID
        /// </summary>
        public short ECMID { get; set; }
        public short ECMStatus { get; set; }
        public short RunLocation { get; set; }
        public long BootLoaderVersion { get; set; }
        public long CalibrationVersion { get; set; }
        public short HarnessInputKeyStatus { get; set; }
        public string SoftwarePhase { get; set; }
        public string ProductId { get; set; }
        public short HarnessKeyECMInstance { get; set; }
        public string ModulePartNumber { get; set; }
        public short ByteOrder { get; set; }

        #region Constructors
        /// <summary>
        /// Leaves every property at its default, zero or null, until a caller sets it.
        /// </summary>
        public ECUIdentifyInfo()
        {
        }
        #endregion
    }
}
