using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// An access rule that ties one dependency parameter to a single condition and comparison
	/// value, with its own rule type.
	/// </summary>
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
				return default(Condition);
			}
			// Setters are internal so only this assembly can adjust a rule; callers outside see it
			// as read-only.
			internal set
			{
			}
		}

		public ConditionType ConditionType
		{
			get
			{
				return default(ConditionType);
			}
			internal set
			{
			}
		}

		public string Value
		{
			get
			{
				return null;
			}
			internal set
			{
			}
		}

		public override ParameterRuleType ParameterRuleType
		{
			get
			{
				return default(ParameterRuleType);
			}
		}

		public string TISId
		{
			get
			{
				return null;
			}
			internal set
			{
			}
		}

		/// <summary>
		/// The dependency parameter id and access type belong to the base rule; the rest is
		/// specific to this rule kind.
		/// </summary>
		public SimpleRule(int dependencyParameterId, AccessType accessType, Condition condition, ConditionType conditionType, string value, string tisId)
		{
		}
	}
}
