using System;
using System.Reflection;
using System.Resources;

namespace Torlalor.UpdateManager.Utilities
{
  /// <summary>
  /// Provides a mechanism for logging log messages from resources.
  /// </summary>
  public static partial class LogMessages
  {
    /// <summary>
    /// Provides thread synchronization.
    /// </summary>
    static private object mSyncObject = new object();

    /// <summary>
    /// Reflects a resource manager that references a resource file.
    /// </summary>
    static private ResourceManager mLogMessages;

    /// <summary>
    /// Loads the log message file.
    /// </summary>
    static private void LoadLogMessages()
    {
      mLogMessages = new ResourceManager("Torlalor.UpdateManager.Utilities.LogMessages", Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Retrieves a log message from the log message file.
    /// </summary>
    /// <param name="key">The unique ID of the log message to be found.</param>
    /// <returns>The string value associated with the ID provided.</returns>
    static public string GetLogMessage(string key)
    {
      lock (mSyncObject)
      {
        try
        {
          // Load the log messages if they don't already exist.
          if (mLogMessages == null)
          {
            LoadLogMessages();
          }

          // Find the log message file and return it.
          return mLogMessages.GetString(key);
        }
        catch (Exception ex)
        {
          // Write the exception to the log.
          Logger.DefaultInstance.TryLog(null, "Log message not found: " + key);
          Logger.DefaultInstance.TryLog(null, ex);
          
          // Return an empty string.
          return string.Empty;
        }
      }
    }
  }
}
