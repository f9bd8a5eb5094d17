namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// The fault queries on the UDS fault table (UdsDtc), whose Attribute1 holds the fault code.
    /// </summary>
    internal static class UdsFaultGroupDatabaseQueries
    {
        public static readonly string FaultInformationQuery = "Select GFCs.* FROM UdsDtc GFCs where GFCs.Attribute1 = '{0}'";

        public static readonly string FaultGroupForAllECUQuery = "Select GFCs.Attribute1, GFCs.DTCGroup FROM UdsDtc GFCs";
    }
}
