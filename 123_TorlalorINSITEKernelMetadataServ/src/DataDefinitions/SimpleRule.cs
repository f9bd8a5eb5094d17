/*
 * Describes a rule of the Simple kind: a condition, a condition type, a comparison value and a TIS
 * id. The access type and the dependency parameter id are passed to the ParameterRule base. Public
 * code can only read these values, while code in the same assembly can replace them later through
 * the internal setters.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SimpleRule : ParameterRule, ISimpleRule, IParameterRule
	{
		private Condition condition;

		private ConditionType conditionType;

		private string value;

		private string tisId;

		public Condition Condition
		{
			get
			{
				return condition;
			}
			internal set
			{
				condition = value;
			}
		}

		public ConditionType ConditionType
		{
			get
			{
				return conditionType;
			}
			internal set
			{
				conditionType = value;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
			internal set
			{
				// Here the bare name value is the setter's implicit argument, so the field has to
				// be qualified with this; without it the argument would be assigned to itself.
				this.value = value;
			}
		}

		/// <summary>
		/// This is fixed rather than stored, so every SimpleRule reports Simple whatever values it
		/// holds.
		/// </summary>
		public override ParameterRuleType ParameterRuleType
		{
			get
			{
				return ParameterRuleType.Simple;
			}
		}

		public string TISId
		{
			get
			{
				return tisId;
			}
			internal set
			{
				tisId = value;
			}
		}

		/// <summary>
		/// The base constructor takes these two values in the reverse order, access type first and
		/// then the dependency id.
		/// </summary>
		public SimpleRule(int dependencyParameterId, AccessType accessType, Condition condition, ConditionType conditionType, string value, string tisId)
			: base(accessType, dependencyParameterId)
		{
			this.condition = condition;
			this.conditionType = conditionType;
			this.value = value;
			this.tisId = tisId;
		}
	}
}
