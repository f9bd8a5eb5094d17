using System.Runtime.CompilerServices;

namespace ActivityLogging
{
	/// <summary>
	/// Every member here has an empty body and NoInlining, so calls compile and run but write
	/// nothing anywhere.
	/// </summary>
	internal class ActivityLogger
	{	
		private static object sharedState;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteEntry(object e)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActivityLogger()
		{
		}

		/// <summary>
		/// Never read or assigned by the shown methods.
		/// </summary>
		private object entryText;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendText(string e)
		{
		}
	}
}
