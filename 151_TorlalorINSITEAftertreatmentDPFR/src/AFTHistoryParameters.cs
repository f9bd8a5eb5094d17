/*
 * Carries eight double readings as a value type: two times, DOC and DPF temperatures, soot fill at
 * start and end, and a peak DPF delta, so every copy is independent.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public struct AFTHistoryParameters
	{
		public double ECMRunTime
		{
			get;
			set;
		}

		public double StartDocInletTemp
		{
			get;
			set;
		}

		public double MaxDPFOutTempDuring
		{
			get;
			set;
		}

		public double MaxDocOutTemp
		{
			get;
			set;
		}

		public double ECMRealTime
		{
			get;
			set;
		}

		public double StartSootFill
		{
			get;
			set;
		}

		public double EndSootFill
		{
			get;
			set;
		}

		public double MaxDPFDelta
		{
			get;
			set;
		}
	}
}
