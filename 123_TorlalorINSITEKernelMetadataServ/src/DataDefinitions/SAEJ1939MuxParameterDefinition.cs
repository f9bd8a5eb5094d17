/*
 * Holds one parameter id together with four strings: a token mapping, a dependent parameter and
 * two source-address token mappings. The constructor sets every field once. Read-only getters
 * expose them through ISAEJ1939MuxParameterDefinition, and nothing can change an instance after it
 * is built.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SAEJ1939MuxParameterDefinition : ISAEJ1939MuxParameterDefinition
	{
		private int parameterId;

		private string tokenToParameterId;

		private string dependentParameter;

		private string sourceAddressTokensToParameterId;

		private string sourceAddressDependentTokensToParameterId;

		public int ParameterId
		{
			get
			{
				return parameterId;
			}
		}

		public string TokenToParameterId
		{
			get
			{
				return tokenToParameterId;
			}
		}

		public string DependentParameter
		{
			get
			{
				return dependentParameter;
			}
		}

		public string SourceAddressTokensToParameterId
		{
			get
			{
				return sourceAddressTokensToParameterId;
			}
		}

		public string SourceAddressDependentTokensToParameterId
		{
			get
			{
				return sourceAddressDependentTokensToParameterId;
			}
		}

		/// <summary>
		/// Inside this body the parameter names hide the properties of the same name, so each
		/// right-hand side is the argument. Nothing is checked, so null strings are stored and
		/// returned unchanged.
		/// </summary>
		public SAEJ1939MuxParameterDefinition(int ParameterId, string TokenToParameterId, string DependentParameter, string SourceAddressTokensToParameterId, string SourceAddressDependentTokensToParameterId)
		{
			this.parameterId = ParameterId;
			this.tokenToParameterId = TokenToParameterId;
			this.dependentParameter = DependentParameter;
			this.sourceAddressTokensToParameterId = SourceAddressTokensToParameterId;
			this.sourceAddressDependentTokensToParameterId = SourceAddressDependentTokensToParameterId;
		}
	}
}
