/*
 * Lists the RP1210 datalink adapters on this machine and keeps them in one static list, shared by
 * all callers under a single lock. It reads the driver names from RP1210.ini in the Windows
 * folder, then reads each named driver's own ini for its vendor and devices. Initialize reads the
 * list at once and Uninitialize drops it. GetDatalinkList reads it again whenever it is null and
 * hands out a copy. A small ini reader does the parsing: its section and key lookups ignore case,
 * and a missing entry reads as empty text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NemesisCore
{
    /// <summary>
    /// The datalink adapters (DLAs) installed on this machine, as the RP1210 adapter drivers list
    /// them: RP1210.ini in the Windows folder names each driver, and the driver's own ini file
    /// names its vendor and devices. A machine with no driver installed has an empty list.
    /// </summary>
    public class DatalinkManager
    {
        /// <summary>
        /// One adapter device: its place in the list, its vendor and the vendor's device entry.
        /// </summary>
        public struct DlaInfo_t
        {
            public int dlaId;
            public string vendorName;
            public int deviceId;
            public string deviceName;
            public string deviceDescription;
        }

        private static readonly object syncObj = new object();
        /// <summary>
        /// Null means the list has not been read yet or was dropped by Uninitialize. The next
        /// GetDatalinkList call then reads the ini files again.
        /// </summary>
        private static List<DlaInfo_t> datalinkList;

        public static void Initialize()
        {
            lock (syncObj)
            {
                datalinkList = ReadInstalledAdapters();
            }
        }

        public static void Uninitialize()
        {
            lock (syncObj)
            {
                datalinkList = null;
            }
        }

        /// <summary>
        /// Returns a copy of the adapter list, read on first use when Initialize has not run.
        /// </summary>
        public static List<DlaInfo_t> GetDatalinkList()
        {
            lock (syncObj)
            {
                if (datalinkList == null)
                {
                    datalinkList = ReadInstalledAdapters();
                }
                // DlaInfo_t is a struct, so the new list holds copies of the entries, and a caller
                // who changes its list or entries leaves the cached list as it was.
                return new List<DlaInfo_t>(datalinkList);
            }
        }

        private static List<DlaInfo_t> ReadInstalledAdapters()
        {
            var list = new List<DlaInfo_t>();
            string windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            if (string.IsNullOrEmpty(windowsFolder))
            {
                // If the special folder gives no path, the WINDIR variable is tried. If both are
                // empty, the empty list is returned.
                windowsFolder = Environment.GetEnvironmentVariable("WINDIR");
            }
            if (string.IsNullOrEmpty(windowsFolder) || !File.Exists(Path.Combine(windowsFolder, "RP1210.ini")))
            {
                return list;
            }

            var support = ReadIni(Path.Combine(windowsFolder, "RP1210.ini"));
            // APIImplementations is a comma-separated list of driver names, each naming
            // <driver>.ini in the same folder. A missing key gives empty text, which splits into
            // one empty name that the length check skips.
            foreach (string implementation in GetValue(support, "RP1210Support", "APIImplementations").Split(','))
            {
                string driver = implementation.Trim();
                string driverIni = Path.Combine(windowsFolder, driver + ".ini");
                if (driver.Length == 0 || !File.Exists(driverIni))
                {
                    continue;
                }
                var vendor = ReadIni(driverIni);
                string vendorName = GetValue(vendor, "VendorInformation", "Name");
                if (vendorName.Length == 0)
                {
                    vendorName = driver;
                }
                // Each entry of Devices picks a section by number; for example, Devices=1,3 reads
                // DeviceInformation1 and DeviceInformation3. A section with no DeviceID that
                // parses as an integer is skipped.
                foreach (string device in GetValue(vendor, "VendorInformation", "Devices").Split(','))
                {
                    string section = "DeviceInformation" + device.Trim();
                    int deviceId;
                    if (!int.TryParse(GetValue(vendor, section, "DeviceID"), NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId))
                    {
                        continue;
                    }
                    // dlaId is the list's count at the moment of adding, so the ids run 0, 1, 2
                    // across all vendors in reading order, and skipped devices leave no gaps.
                    list.Add(new DlaInfo_t
                    {
                        dlaId = list.Count,
                        vendorName = vendorName,
                        deviceId = deviceId,
                        deviceName = GetValue(vendor, section, "DeviceName"),
                        deviceDescription = GetValue(vendor, section, "DeviceDescription")
                    });
                }
            }
            return list;
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni(string path)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> current = null;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                // A repeated section name replaces the earlier section's keys. Key lines that come
                // before any section are dropped because current is still null.
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections[line.Substring(1, line.Length - 2).Trim()] = current;
                }
                else if (current != null && line.IndexOf('=') > 0 && !line.StartsWith(";", StringComparison.Ordinal))
                {
                    // The split is at the first '=', so a value may itself contain '='. A repeated
                    // key keeps its last value.
                    int split = line.IndexOf('=');
                    current[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
            return sections;
        }

        private static string GetValue(Dictionary<string, Dictionary<string, string>> ini, string section, string key)
        {
            Dictionary<string, string> values;
            string value;
            if (ini.TryGetValue(section, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            // A missing section or key gives empty text rather than null, so callers can Split or
            // test Length directly.
            return string.Empty;
        }
    }
}
