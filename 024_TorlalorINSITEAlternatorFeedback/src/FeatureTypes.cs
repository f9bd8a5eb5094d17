using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    /// <summary>
    /// The feature's string manager: its texts, read from FeatureResources.resx by their names.
    /// </summary>
    public sealed class SM
    {
        private static readonly SM instance = new SM();

        private readonly ResourceManager resources = new ResourceManager("Torlalor.INSITE.AlternatorFeedbackMonitorVer2.FeatureResources", typeof(SM).Assembly);

        private SM()
        {
        }

        public static SM Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The text of the name; "#name" for a name the table does not hold.
        /// </summary>
        public string GetString(string name)
        {
            return resources.GetString(name, CultureInfo.CurrentUICulture) ?? "#" + name;
        }
    }

    /// <summary>
    /// An error the feature met: its title, message and detail, written to the log.
    /// </summary>
    public class ErrorMessage
    {
        public ErrorMessage(string title, string message, string detail)
        {
            Title = title;
            Message = message;
            Detail = detail;
            Logger.Log(MessageType.Error, title + ": " + message + (string.IsNullOrEmpty(detail) ? string.Empty : " (" + detail + ")"));
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string Detail { get; private set; }
    }

    /// <summary>
    /// The data link layer a modem-originated product services message goes to.
    /// </summary>
    public enum ProductServicesModemOriginatedMessageDataLinkLayerID : byte
    {
        dataLinkLayerSystemMessageBlock = 1
    }

    /// <summary>
    /// What a modem-originated configuration message asks for.
    /// </summary>
    public enum ProductServicesModemOriginatedMessageConfigurationID : byte
    {
        dataLinkLayerSetupRequest = 1
    }

    /// <summary>
    /// A request message block: its data link layer, length and configuration request.
    /// </summary>
    public class RnCRequestMsgBlock
    {
        public RnCRequestMsgBlock(byte dataLinkLayerId, int length, byte configurationId)
        {
            DataLinkLayerId = dataLinkLayerId;
            Length = length;
            ConfigurationId = configurationId;
        }

        public byte DataLinkLayerId { get; private set; }

        public int Length { get; private set; }

        public byte ConfigurationId { get; private set; }
    }

    /// <summary>
    /// The alternator's readings the page shows, as the ECM last gave them, and whether the link
    /// to the ECM is lost.
    /// </summary>
    public class FaultLog
    {
        public string ARMVoltage { get; set; }

        public string FieldVoltage { get; set; }

        public string CalculatedRegulatorVoltage { get; set; }

        public string BatteryVoltage { get; set; }

        public string CalculatedFieldCurrent { get; set; }

        public string MeasuredFieldCurrent { get; set; }

        public bool ErrorInDataComms { get; set; }
    }

    /// <summary>
    /// The ECM's operation and argument of the counter reset; the part names neither, so they are
    /// in its range 0x0024nnnn.
    /// </summary>
    internal static class FeatureTokens
    {
        public const int ResetCountersOperationId = 0x00240001;

        public const int ResetCountersSelection = 0x00240002;

        public const int MonitorSamplingRate = 1000;
    }

    /// <summary>
    /// The kernel's answers the model asks for by the connection manager's names.
    /// </summary>
    internal static class KernelExtensions
    {
        /// <summary>
        /// The parameter ids the AAP file lists, one a line (blank lines and lines starting with #
        /// skipped); with distinct, an id listed twice is taken once.
        /// </summary>
        public static List<int> GetAapSupportedParameters(this Kernel.ECMServicesAPI.IECMServices kernel, string aapFile, bool distinct)
        {
            IEnumerable<int> ids = File.ReadAllLines(aapFile).Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                .Select(line => int.Parse(line, CultureInfo.InvariantCulture));
            return (distinct ? ids.Distinct() : ids).ToList();
        }

        /// <summary>
        /// The kernel's open connections, by their kind: a simulator connection is a virtual ECM.
        /// </summary>
        public static List<CONMANCLIENTATTRIBUTESLib.IConnection> GetCurrentConnections(this Kernel.ECMServicesAPI.IECMServices kernel)
        {
            return kernel.Connections.Where(connection => connection.IsConnected)
                .Select(connection => (CONMANCLIENTATTRIBUTESLib.IConnection)new ConManConnection(connection.ConnectionType)).ToList();
        }

        private sealed class ConManConnection : CONMANCLIENTATTRIBUTESLib.IConnection
        {
            private readonly Kernel.ECMServicesAPI.ConnectionType type;

            public ConManConnection(Kernel.ECMServicesAPI.ConnectionType type)
            {
                this.type = type;
            }

            public CONMANCLIENTATTRIBUTESLib.ConnectionType Type
            {
                get
                {
                    switch (type)
                    {
                        case Kernel.ECMServicesAPI.ConnectionType.Simulator:
                            return CONMANCLIENTATTRIBUTESLib.ConnectionType.VirtualEcm;
                        case Kernel.ECMServicesAPI.ConnectionType.Image:
                            return CONMANCLIENTATTRIBUTESLib.ConnectionType.Image;
                        default:
                            return CONMANCLIENTATTRIBUTESLib.ConnectionType.Physical;
                    }
                }
            }
        }
    }
}
