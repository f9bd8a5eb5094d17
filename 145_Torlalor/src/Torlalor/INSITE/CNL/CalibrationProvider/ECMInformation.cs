namespace Torlalor.INSITE.CNL.CalibrationProvider
{

    // System
    using System.Runtime.InteropServices;

    /// <summary>Implementation of IECMInformation</summary>
    [ProgId("Torlalor.INSITE.CNL.CalibrationProviderECMInformation.1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C09EC56F-1C9C-48FE-9CC5-299197056F32")]
    public class ECMInformation : IECMInformation
    {
        /// <summary>
        /// Constructor for COM access
        /// </summary>
        public ECMInformation()
        {
        }

        /// <summary>
        /// Collects the address to which the global request was sent
        /// </summary>
        public int SourceAddress { get; set; }

        /// <summary>
        /// Collects the ProductID of the ECM
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Collects the Part/Specification number of the ECM
        /// </summary>
        public string PartNumber
        {
            // No validation is done, so any string is kept as given, and the value stays null
            // until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// Collects the ECM Code for the ECM
        /// </summary>
        public string ECMCode
        {
            // The ECM code is stored as given, with no format or length check, and stays null
            // until assigned.
            get;
            set;
        }

        /// <summary>
        /// Collects the Serial number of the ECM
        /// </summary>
        public string SerialNumber
        {
            // The serial number is kept as a string, so leading zeros and letters are preserved as
            // reported.
            get;
            set;
        }

        /// <summary>
        /// Collects the VIN of the Application
        /// </summary>
        public string VIN
        {
            // The VIN stays null until set, so readers must handle an unset value.
            get;
            set;
        }
    }
}
