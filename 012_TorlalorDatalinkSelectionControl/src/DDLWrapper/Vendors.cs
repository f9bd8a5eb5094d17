/*
 * Builds a case-insensitive, sorted map from vendor name to a list of Device objects for the
 * installed datalink adapters. The map is filled from two sources: RP1210 driver ini files and
 * J2534 registry keys. Init clears the map and then runs each requested reader, and both readers
 * add devices through Add, which creates a vendor's list the first time that vendor is seen.
 * VendorInfo returns the same dictionary instance, so a later Init empties and refills what an
 * earlier caller holds. IniFile reads each ini file once, and its empty-string default lets the
 * readers split and parse missing values without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace DDLWrapper
{
    /// <summary>
    /// The datalink adapters installed on this machine, by vendor name (in name order), each with
    /// the list of its devices. RP1210 drivers are those RP1210.ini in the Windows folder (or
    /// %WINDIR%) names under [RP1210Support] APIImplementations, each with its own ini file listing
    /// its vendor ([VendorInformation] Name, Devices) and devices ([DeviceInformationN] DeviceID,
    /// DeviceName, DeviceDescription, DeviceParams (its port), MultiJ1939Channels or
    /// MultiCANChannels, 1 when neither) and protocols ([VendorInformation] Protocols, and
    /// [ProtocolInformationN] ProtocolString and the Devices that talk it).
    /// J2534 devices are the keys under HKLM\SOFTWARE\PassThruSupport.04.04 (Vendor, Name,
    /// FunctionLibrary), numbered from 0 within their vendor. PCAN-Basic channels are known only to
    /// the PCAN-Basic driver, which is not here: asking for them lists none.
    /// </summary>
    public class Vendors
    {
        private const string J2534Key = @"SOFTWARE\PassThruSupport.04.04";

        /// <summary>
        /// Vendor names compare with ordinal ignore-case, so "ABC" from one driver and "abc" from
        /// another share one list.
        /// </summary>
        private readonly SortedDictionary<string, ArrayList> _vendorInfo = new SortedDictionary<string, ArrayList>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the adapters of the driver APIs asked for; the earlier list is dropped.
        /// </summary>
        public void Init(bool RP1210, bool J2534, bool PCANBasic)
        {
            // Clearing first keeps a second Init from listing devices twice. RP1210 is read before
            // J2534, so a vendor found in both lists its RP1210 devices first.
            _vendorInfo.Clear();
            if (RP1210)
            {
                ReadRP1210Drivers();
            }
            if (J2534)
            {
                ReadJ2534Drivers();
            }
        }

        public SortedDictionary<string, ArrayList> VendorInfo()
        {
            return _vendorInfo;
        }

        private void Add(string vendorName, Device device)
        {
            ArrayList devices;
            // A vendor's list is created only when its first device is added, so every listed
            // vendor has at least one device.
            if (!_vendorInfo.TryGetValue(vendorName, out devices))
            {
                devices = new ArrayList();
                _vendorInfo.Add(vendorName, devices);
            }
            devices.Add(device);
        }

        private void ReadRP1210Drivers()
        {
            string windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            if (string.IsNullOrEmpty(windowsFolder))
            {
                // The WINDIR environment variable is the fallback when the Windows folder path
                // comes back empty.
                windowsFolder = Environment.GetEnvironmentVariable("WINDIR");
            }
            if (string.IsNullOrEmpty(windowsFolder) || !File.Exists(Path.Combine(windowsFolder, "RP1210.ini")))
            {
                // Without RP1210.ini, no RP1210 devices are listed and no error is raised.
                return;
            }

            IniFile support = new IniFile(Path.Combine(windowsFolder, "RP1210.ini"));
            // A missing APIImplementations value is "", which splits into one empty entry. The
            // Length check below skips it instead of looking for a file named ".ini".
            foreach (string implementation in support.Get("RP1210Support", "APIImplementations").Split(','))
            {
                string driver = implementation.Trim();
                string driverIni = Path.Combine(windowsFolder, driver + ".ini");
                if (driver.Length == 0 || !File.Exists(driverIni))
                {
                    continue;
                }
                IniFile vendor = new IniFile(driverIni);
                string vendorName = vendor.Get("VendorInformation", "Name");
                // A missing Devices value splits into one empty entry, which gives the section
                // "DeviceInformation". That section has no DeviceID, so the parse below fails and
                // the entry is skipped.
                foreach (string deviceEntry in vendor.Get("VendorInformation", "Devices").Split(','))
                {
                    string section = "DeviceInformation" + deviceEntry.Trim();
                    int deviceId;
                    // A device with no numeric DeviceID is not listed at all.
                    if (!int.TryParse(vendor.Get(section, "DeviceID"), NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId))
                    {
                        continue;
                    }
                    int channels;
                    // MultiJ1939Channels is used when it is numeric, otherwise MultiCANChannels,
                    // otherwise 1. For example, if the first is missing and MultiCANChannels=2,
                    // the count is 2.
                    if (!int.TryParse(vendor.Get(section, "MultiJ1939Channels"), out channels) && !int.TryParse(vendor.Get(section, "MultiCANChannels"), out channels))
                    {
                        channels = 1;
                    }
                    Device device = new Device
                    {
                        prefix_ = driver,
                        deviceId_ = deviceId,
                        name_ = vendor.Get(section, "DeviceName"),
                        description_ = vendor.Get(section, "DeviceDescription"),
                        availableChannels_ = channels,
                        port_ = vendor.Get(section, "DeviceParams")
                    };
                    // Every protocol the vendor lists is checked, and its ProtocolString is added
                    // when its Devices list contains this id. For example, Devices=1,2 adds the
                    // protocol to device 2.
                    foreach (string protocolEntry in vendor.Get("VendorInformation", "Protocols").Split(','))
                    {
                        string protocolSection = "ProtocolInformation" + protocolEntry.Trim();
                        foreach (string protocolDevice in vendor.Get(protocolSection, "Devices").Split(','))
                        {
                            if (protocolDevice.Trim() == deviceId.ToString(CultureInfo.InvariantCulture))
                            {
                                device.protocols_.Add(vendor.Get(protocolSection, "ProtocolString"));
                            }
                        }
                    }
                    // When the vendor Name is empty, the device is grouped under the driver prefix
                    // instead.
                    Add(vendorName.Length == 0 ? driver : vendorName, device);
                }
            }
        }

        private void ReadJ2534Drivers()
        {
            using (RegistryKey passThru = Registry.LocalMachine.OpenSubKey(J2534Key))
            {
                if (passThru == null)
                {
                    // If the key is absent, no J2534 devices are listed.
                    return;
                }
                foreach (string deviceKeyName in passThru.GetSubKeyNames())
                {
                    using (RegistryKey deviceKey = passThru.OpenSubKey(deviceKeyName))
                    {
                        // A missing Vendor or Name value falls back to the subkey's own name.
                        string vendorName = Convert.ToString(deviceKey.GetValue("Vendor", deviceKeyName));
                        ArrayList listed;
                        Add(vendorName, new Device
                        {
                            prefix_ = Convert.ToString(deviceKey.GetValue("FunctionLibrary", string.Empty)),
                            deviceId_ = _vendorInfo.TryGetValue(vendorName, out listed) ? listed.Count : 0,
                            name_ = Convert.ToString(deviceKey.GetValue("Name", deviceKeyName)),
                            description_ = deviceKeyName,
                            availableChannels_ = 1
                        });
                    }
                }
            }
        }

        /// <summary>
        /// An ini file's values by section and key (both case-insensitive); a missing value is "".
        /// </summary>
        private class IniFile
        {
            private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            public IniFile(string path)
            {
                Dictionary<string, string> section = null;
                // Lines before the first section header are ignored because no section exists yet.
                // A repeated header replaces the earlier table, so only the last section of that
                // name keeps its keys.
                foreach (string rawLine in File.ReadAllLines(path))
                {
                    string line = rawLine.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections[line.Substring(1, line.Length - 2).Trim()] = section;
                    }
                    else if (section != null && line.Contains("=") && !line.StartsWith(";"))
                    {
                        int equals = line.IndexOf('=');
                        // The line is split at the first '=', so a value can itself contain '='.
                        // For example, "DeviceParams=COM=1" gives "COM=1". A later duplicate key
                        // overwrites the earlier value.
                        section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }

            public string Get(string section, string key)
            {
                Dictionary<string, string> values;
                string value;
                // Returns "" for a missing section or key, so callers never receive null.
                return _sections.TryGetValue(section, out values) && values.TryGetValue(key, out value) ? value : string.Empty;
            }
        }
    }
}
