/*
 * Initialize fills one shared list of adapter-and-protocol entries from the installed RP1210
 * vendor data, and StartAutoDetection walks a snapshot of that list, so Initialize must run first
 * or detection finds nothing to try. Each entry carries the same validator and gets its Status
 * written during detection, which callers then read through DLAinformations. Progress goes to
 * every advised sink before each adapter and at the start and end. Cancel only sets a flag that
 * the detection loop checks between adapters. The log report covers just the adapters actually
 * tried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using ConnectionPoints;
using DDLWrapper;
using Helpers;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.AutoConfigure
{
    /// <summary>
    /// Automatic configuration of the RP1210 datalink adapters installed on this machine: Initialize
    /// lists each device once for each protocol it talks (J1708, J1939), the Torlalor adapters
    /// first; StartAutoDetection validates them one by one through the kernel (an adapter is
    /// Present when an ECU answers on its datalink, else Absent), tells the advised
    /// IAutoConfigureProgressEvents sinks how far it got, and writes the report of the attempt to
    /// the log file. Cancel stops it before the next adapter.
    /// </summary>
    [ComVisible(true)]
    [Guid("98E817AA-8829-4D44-AC82-96648CB152CE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IAutoConfigureProgressEvents))]
    public class AutoConfigure : IAutoConfigure, IConnectionPointContainer
    {
        /// <summary>
        /// One validator, built over the kernel, is handed to every entry that Initialize creates.
        /// </summary>
        private readonly IValidateAdapter m_validateAdapter;
        private readonly DLAInformations m_dlaInformations = new DLAInformations();
        private readonly ConnectionPoint<IAutoConfigureProgressEvents> m_progressEvents;
        /// <summary>
        /// Volatile so that a Cancel call from another thread is seen by the detection loop at its
        /// next check.
        /// </summary>
        private volatile bool m_cancel;

        /// <summary>
        /// Auto-configuration over the kernel, with the texts of the localized string provider.
        /// </summary>
        public AutoConfigure(IECMServices kernel, object localizedStringProvider)
        {
            m_validateAdapter = new ValidateAdapter(kernel);
            m_progressEvents = new ConnectionPoint<IAutoConfigureProgressEvents>(this);
            // The provider is set before any TranslateString call, since detection and the report
            // translate all their texts through it.
            LocalizationHelpers.SetProvider(localizedStringProvider);
        }

        public IDLAInformations DLAinformations
        {
            get { return m_dlaInformations; }
        }

        public void Initialize()
        {
            // Clearing first keeps a repeated Initialize from listing the same adapter twice.
            m_dlaInformations.Clear();
            Vendors vendors = new Vendors();
            vendors.Init(true, false, false);
            // OrderBy on a bool puts false first, so Torlalor vendors (key false) lead; the sort
            // is stable, so vendors of equal rank keep their original order.
            foreach (KeyValuePair<string, ArrayList> vendor in vendors.VendorInfo().OrderBy(vendor => !IsTorlalorAdapter(vendor.Key)))
            {
                foreach (Device device in vendor.Value)
                {
                    // Only protocol names matching a Protocol enum name are kept: a device
                    // reporting two such protocols yields two entries, and one reporting none
                    // yields none.
                    foreach (string protocol in device.protocols_.Where(protocol => Enum.GetNames(typeof(Protocol)).Contains(protocol)))
                    {
                        m_dlaInformations.Add(new DLAInformation(m_validateAdapter)
                        {
                            INIFileName = device.prefix_,
                            DeviceId = device.deviceId_,
                            Vendor = vendor.Key,
                            DeviceName = device.name_,
                            DeviceDescription = device.description_,
                            Port = device.port_,
                            Protocol = protocol
                        });
                    }
                }
            }
        }

        public void StartAutoDetection()
        {
            // Reset here so a Cancel from an earlier run does not stop this one at once.
            m_cancel = false;
            RaiseProgress(0, TranslatableStrings.AutoDetect.TranslateString());
            List<IDLAInformation> attempted = new List<IDLAInformation>();
            // Iterating a copy keeps the loop independent of later changes to the shared list.
            foreach (DLAInformation dlaInformation in m_dlaInformations.ToList())
            {
                if (m_cancel)
                {
                    break;
                }
                TranslatableStrings kind = IsTorlalorAdapter(dlaInformation.Vendor) ? TranslatableStrings.AutoConfigTorlalorRP1210Adapters : TranslatableStrings.AutoConfigThirdPartyRP1210Adapters;
                // The percentage is taken before validating, with integer division: with 4
                // entries, the third gives 2*100/4 = 50. An empty list never enters the loop, so
                // the count is never used as a divisor.
                RaiseProgress(attempted.Count * 100 / m_dlaInformations.Count, kind.TranslateString() + ": " + dlaInformation.Vendor + " " + dlaInformation.DeviceName + " (" + dlaInformation.Protocol + ")");
                // Validation runs synchronously, so a Cancel during it takes effect only before
                // the next adapter.
                dlaInformation.Status = dlaInformation.ValidateAdapterConfiguration() ? DLAStatus.Present : DLAStatus.Absent;
                attempted.Add(dlaInformation);
            }
            // 100 is reported even after a cancel; the report then lists only the adapters tried
            // before it.
            RaiseProgress(100, TranslatableStrings.AutoDetect.TranslateString());
            Logger.Log(MessageType.Info, Report(attempted));
        }

        public void Cancel()
        {
            m_cancel = true;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = null;
        }

        /// <summary>
        /// The connection point of the progress events; any other interface has none
        /// (CONNECT_E_NOCONNECTION).
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(IAutoConfigureProgressEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
            }
            ppCP = m_progressEvents;
        }

        private static bool IsTorlalorAdapter(string vendor)
        {
            // This is a case-insensitive substring test, so any vendor name containing the word
            // counts as a Torlalor adapter.
            return vendor.IndexOf("Torlalor", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void RaiseProgress(int percent, string message)
        {
            foreach (IAutoConfigureProgressEvents sink in m_progressEvents.Sinks)
            {
                // Sinks are called in turn on the detecting thread with no catch, so an exception
                // from one sink skips the rest and leaves the caller.
                sink.OnUpdateAutoConfigureProgressBar(percent, message);
            }
        }

        /// <summary>
        /// The report of an attempt: version, date and time, how many adapters were configured and
        /// how many were not, then one line an adapter.
        /// </summary>
        private static string Report(List<IDLAInformation> attempted)
        {
            DateTime now = DateTime.Now;
            // Present counts as successful and every other status as unsuccessful, so each adapter
            // tried falls into exactly one of the two counts.
            int successful = attempted.Count(dlaInformation => dlaInformation.Status == DLAStatus.Present);
            StringBuilder report = new StringBuilder();
            report.AppendLine(TranslatableStrings.AutoConfigureDetails.TranslateString());
            report.AppendLine(TranslatableStrings.CurrentINSITEVersion.TranslateString() + ": " + typeof(AutoConfigure).Assembly.GetName().Version);
            report.AppendLine(TranslatableStrings.Date.TranslateString() + ": " + now.ToShortDateString() + " " + TranslatableStrings.Time.TranslateString() + ": " + now.ToLongTimeString());
            report.AppendLine(TranslatableStrings.AttemptSummmary.TranslateString() + ": " + TranslatableStrings.SuccessfulConfigurations.TranslateString() + " " + successful + ", " + TranslatableStrings.UnSuccessfulConfigurations.TranslateString() + " " + (attempted.Count - successful));
            report.AppendLine(string.Join(" | ", new[] { TranslatableStrings.Vendor, TranslatableStrings.Device, TranslatableStrings.DeviceeDescription, TranslatableStrings.Port, TranslatableStrings.SupportedProtocols }.Select(column => column.TranslateString())));
            foreach (IDLAInformation dlaInformation in attempted)
            {
                TranslatableStrings result = dlaInformation.Status == DLAStatus.Present ? TranslatableStrings.Successful : TranslatableStrings.UnSuccessful;
                report.AppendLine(string.Join(" | ", dlaInformation.Vendor, dlaInformation.DeviceName, dlaInformation.DeviceDescription, dlaInformation.Port, dlaInformation.Protocol, result.ToLocalizedText()));
            }
            return report.ToString();
        }
    }
}
