namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    // System
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>Implementation of IECMsInformation</summary>
    [ProgId("Torlalor.INSITE.CNL.CalibrationProviderECMsInformation.1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("13D5E44F-025B-49D2-87F0-3AEE53B994F6")]
    public class ECMsInformation : List<IECMInformation>, IECMsInformation
    {
        /// <summary>
        /// Retrieve Number of ECMs
        /// </summary>
        public new int Count
        {
            // The new keyword hides List.Count so the interface member is satisfied; both return
            // the same number.
            get { return base.Count; }
        }

        /// <summary>
        /// Add a single instance of information about a communicating ECM
        /// </summary>
        /// <param name="ecmInformation">Information about a communicating ECM</param>
        public new void Add(IECMInformation ecmInformation)
        {
            // Null and duplicate entries are accepted, and insertion order is the order Get
            // indexes by.
            base.Add(ecmInformation);
        }

        /// <summary>
        /// Update the information about a communicating ECM: it replaces the entry with the same
        /// source address, or is added when there is none
        /// </summary>
        /// <param name="ecmInformation">Information about a communicating ECM</param>
        public void Update(IECMInformation ecmInformation)
        {
            int index = FindIndex(ecm => ecm != null && ecm.SourceAddress == ecmInformation.SourceAddress);
            if (index < 0)
            {
                base.Add(ecmInformation);
            }
            else
            {
                this[index] = ecmInformation;
            }
        }

        /// <summary>
        /// Retrieve a single instance of information about a
        /// communicating ECM
        /// </summary>
        /// <param name="index">Position of the ECM in the list</param>
        /// <returns>ECM Information Object</returns>
        public IECMInformation Get(int index)
        {
            // The index is zero-based; any value below 0 or at least Count throws
            // ArgumentOutOfRangeException.
            return this[index];
        }
    }
}
