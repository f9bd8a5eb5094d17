/*
 * Four time units, listed from milliseconds up to hours in increasing size.
 */
namespace TimeUnits
{
	internal enum TimeUnit
	{
		MilliSecs,
		Secs,
		Mins,
		Hour
	}
}
