namespace Torlalor.INSITE.MessageLogger
{
	/// <summary>
	/// The application's message logger: writes a message of a kind to the log file.
	/// </summary>
	public sealed class ApplicationMessageLogger
	{
		private static readonly ApplicationMessageLogger messageLogger = new ApplicationMessageLogger();

		private ApplicationMessageLogger()
		{
		}

		/// <summary>
		/// The one logger of the application.
		/// </summary>
		public static ApplicationMessageLogger MessageLogger
		{
			get { return messageLogger; }
		}

		public void LogMessage(MessageType type, string message)
		{
			Logger.Log(type, message);
		}
	}
}
