/*
 * Exception adding no data; ToString returns only the class name, without message or stack trace.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class Aftertreatment_History_Regeneration_Log_Calculation_Exception : Exception
	{
		public override string ToString()
		{
			return "Aftertreatment_History_Regeneration_Log_Calculation_Exception";
		}
	}
}
