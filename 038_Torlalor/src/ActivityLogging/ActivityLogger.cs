using System;
using System.Runtime.CompilerServices;
using System.Text;
using Torlalor.INSITE.MessageLogger;

namespace ActivityLogging
{
	/// <summary>
	/// The CSS add-in's activity log: text is gathered with AppendText and written, as one entry,
	/// to the suite's log file.
	/// </summary>
	internal class ActivityLogger
	{	
		private static object sharedState = new object();
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteEntry(object e)
		{
			lock (sharedState)
			{
				LogFile.Write("CSS", Convert.ToString(e));
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActivityLogger()
		{
			entryText = new StringBuilder();
		}

		/// <summary>
		/// The text gathered for the next entry.
		/// </summary>
		private object entryText;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendText(string e)
		{
			((StringBuilder)entryText).Append(e);
		}

		/// <summary>
		/// Writes the gathered text and the message as one entry of the kind, and starts the next
		/// entry empty.
		/// </summary>
		public void LogMessage(Torlalor.JALNOTEC.MessageLogger.MessageType type, string message)
		{
			AppendText(message);
			WriteEntry(type + ": " + entryText);
			((StringBuilder)entryText).Clear();
		}
	}
}
