using System;
using System.Text;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Puts an exception into a message: its type and message, and those of its inner exceptions.
    /// </summary>
    internal static class ExceptionFormatter
    {
        public static string FormatString(string format, Exception ex)
        {
            var text = new StringBuilder();
            for (Exception current = ex; null != current; current = current.InnerException)
            {
                if (text.Length > 0)
                    text.Append(" ---> ");
                text.Append(current.GetType().Name).Append(": ").Append(current.Message);
            }
            return string.Format(format, text);
        }
    }
}
