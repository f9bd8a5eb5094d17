/*
 * Three override states. Inactive is declared first and so is 0, which means
 * default(EngineStartStopOverrideState) is Inactive, not Unknown.
 */
using System.Resources;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using CONMANEVENTSLib;

namespace Torlalor.INSITE.EngineStartStopOverride
{
	public enum EngineStartStopOverrideState
	{
		Inactive,
		Active,
		Unknown
	}
}
