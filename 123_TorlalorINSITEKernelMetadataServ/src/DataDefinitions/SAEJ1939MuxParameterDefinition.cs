using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Maps one bus parameter id to the token strings that identify it, including variants keyed by
	/// source address. Instances are read-only once built.
	/// </summary>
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
				return 0;
			}
		}

		public string TokenToParameterId
		{
			get
			{
				return null;
			}
		}

		public string DependentParameter
		{
			get
			{
				return null;
			}
		}

		public string SourceAddressTokensToParameterId
		{
			get
			{
				return null;
			}
		}

		public string SourceAddressDependentTokensToParameterId
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// All five values are given together here; no property has a setter, so the record cannot
		/// be changed after construction.
		/// </summary>
		public SAEJ1939MuxParameterDefinition(int ParameterId, string TokenToParameterId, string DependentParameter, string SourceAddressTokensToParameterId, string SourceAddressDependentTokensToParameterId)
		{
		}
	}
}
