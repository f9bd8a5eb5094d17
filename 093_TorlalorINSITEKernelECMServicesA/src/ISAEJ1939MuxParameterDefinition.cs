/*
 * Describes one read-only SAE J1939 multiplexed parameter: its id and string mappings of tokens,
 * dependencies and source addresses.
 */
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface ISAEJ1939MuxParameterDefinition
    {

        int ParameterId { get; }

        string TokenToParameterId { get; }

        string DependentParameter { get; }
        
        string SourceAddressTokensToParameterId { get; }

        string SourceAddressDependentTokensToParameterId { get; }
    }
}
