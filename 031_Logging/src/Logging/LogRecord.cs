/*
 * Mutable value type that groups the fields of one log entry and holds no behaviour.
 */
namespace Logging
{
	internal struct LogRecord
	{
		public string Description;

		public long Timestamp;

		public int Interval;

		public int Sequence;

		public string Source;

		public string Label;

		public int Level;

		public string Details;

		public bool IsEnabled;
	}
}
