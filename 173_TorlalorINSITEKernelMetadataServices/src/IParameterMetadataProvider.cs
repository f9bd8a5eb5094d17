namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the parameter metadata.
    /// </summary>
    public interface IParameterMetadataProvider
    {
        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterDefinition GetParameterDefinition(int ecuType, int parameterId);

        /// <summary>
        /// The access rules of a parameter on an ECU type for an access type.
        /// </summary>
        System.Collections.Generic.IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.AccessType accessType);
    }
}
