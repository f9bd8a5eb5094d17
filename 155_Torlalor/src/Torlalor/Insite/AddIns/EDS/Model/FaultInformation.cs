namespace Torlalor.Insite.AddIns.EDS.Model
{
    /// <summary>
    /// Holds on to prioritized Fault information until the Events page request for the same.
    /// </summary>
    public class FaultInformation
    {
        /// <summary>
        /// Indicates the Primary Fault in the ECM when a Connection is Established
        /// </summary>
        public string primaryFault;

        /// <summary>
        /// Indicates the related Faults in the ECM when a Connection is Established
        /// </summary>
        public string relatedFaults;

        /// <summary>
        /// Parameterized Constructor to Assign the Values to the Variables
        /// </summary>
        /// <param name="primaryFault">Indicates the Primary Fault in the ECM when a Connection is Established</param>
        /// <param name="relatedFaults">Indicates the related Faults in the ECM when a Connection is Established</param>
        public FaultInformation(string primaryFault, string relatedFaults)
        {
            // Both values are stored as given; null or empty strings are accepted unchanged.
            this.primaryFault = primaryFault;
            this.relatedFaults = relatedFaults;
        }  
    }
}
