namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Where parameter definitions come from. Worked values: Datafile = 0, Database = 1, PCFG = 2.
    /// </summary>
    public enum ParameterDefinitionType
    {
        /// <summary>
        /// Zero is the default, so an uninitialized value reads as Datafile.
        /// </summary>
        Datafile = 0,
        /// <summary>
        /// Definitions come from a database.
        /// </summary>
        Database = 1,
        /// <summary>
        /// Definitions come from the PCFG.
        /// </summary>
        PCFG = 2,
        /// <summary>
        /// No definition is known.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Definitions of the applications of a TIS.
        /// </summary>
        Applications = 3,
        /// <summary>
        /// Definitions of a trip interval.
        /// </summary>
        TripInterval = 4,
    }
}
