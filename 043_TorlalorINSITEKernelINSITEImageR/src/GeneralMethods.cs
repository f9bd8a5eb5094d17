using System;
using System.Linq;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Event tracking and the device information the image reader consults.
    /// </summary>
    internal static class GeneralMethods
    {
        private static readonly DeviceInformation deviceInformation = new DeviceInformation();

        /// <summary>
        /// Writes the event and its name/value pairs to the message log.
        /// </summary>
        public static void TrackCustomEvent(string eventName, params Tuple<string, string>[] attributes)
        {
            MessageLog.Instance.WriteMessage(eventName + ": " +
                string.Join("; ", attributes.Select(attribute => attribute.Item1 + "=" + attribute.Item2)),
                MessageType.Diagnostic);
        }

        public static DeviceInformation GetDeviceInformation()
        {
            return deviceInformation;
        }
    }

    /// <summary>
    /// What is known of the device the images belong to.
    /// </summary>
    internal class DeviceInformation
    {
        public bool isAfterTreatmentEquipped;
    }
}
