/*
 * Holds four unsigned values for one log entry, each freely settable and zero by default.
 */
namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
	public class FeatureLogParameters
	{
		public uint OccurrenceCount { get; set; }
		public uint Duration { get; set; }
		public uint TotalEngineHour { get; set; }
		public uint ActiveTime { get; set; }
	}
}
