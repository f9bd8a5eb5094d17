/*
 * Holds the data-link adapters reported by DatalinkManager, grouped by vendor name, in one lazily
 * created shared instance. A UI or caller picks a vendor and device through CurrentDeviceConfig,
 * reads device display strings from DeviceList or VendorSpecificDeviceList, and maps a chosen
 * string back to its dlaId with GetDeviceId. Both directions rely on the same LogDlaInfo text, so
 * a device string is only found if it was produced by that formatter under the same culture.
 * Connection and device type choices come from license flags, and PropertyChanged tells bound
 * views when the current config or its vendor changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using NemesisCore;
using static NemesisCore.DatalinkManager;

namespace Nemesis
{
    public class DatalinkConfiguration : INotifyPropertyChanged
    {
        #region Private Members

        private static DatalinkConfiguration _instance;
        /// <summary>
        /// Vendor name to that vendor's adapters, in the order GetDatalinkList returned them;
        /// filled once in the constructor and not changed afterwards.
        /// </summary>
        private Dictionary<string, List<DlaInfo_t>> _dlaItems;
        private DeviceConfig _currentDeviceConfig;
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DatalinkConfiguration(List<DlaInfo_t> dlaList)
        {
            _dlaItems = new Dictionary<string, List<DlaInfo_t>>();

            foreach (var item in dlaList)
            {
                // The first adapter seen for a vendor creates its list, so every key maps to a
                // non-empty list; a null vendorName makes the dictionary throw
                // ArgumentNullException.
                if (!_dlaItems.ContainsKey(item.vendorName))
                {
                    _dlaItems.Add(item.vendorName, new List<DlaInfo_t>());
                }
                _dlaItems[item.vendorName].Add(item);
            }
        }
        
        #region Public

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DatalinkConfiguration CreateInstance()
        {
            // The adapter list is read only on the first call; later calls return the same
            // instance with the same grouping.
            if (_instance == null) _instance = new DatalinkConfiguration(DatalinkManager.GetDatalinkList());
            return _instance;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DatalinkConfiguration EnsureInstance()
        {
            // Same lazy creation as CreateInstance, exposed only inside the assembly.
            if (_instance == null) _instance = new DatalinkConfiguration(DatalinkManager.GetDatalinkList());
            return _instance;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetDeviceId(string vendorName, string deviceName)
        {
            // Stays -1 when vendorName is null or no device of the vendor formats to deviceName.
            int id = -1;

            try
            {
                if (vendorName != null && _dlaItems[vendorName] != null)
                {
                    foreach (var info in _dlaItems[vendorName])
                    {
                        // deviceName must be a display string, not a bare name: for deviceId 5,
                        // deviceName "X" and a blank description the match is "ID:5 Name:X".
                        if (LogDlaInfo(info) == deviceName)
                        {
                            id = info.dlaId;
                            break;
                        }
                    }
                }
            }
            catch (KeyNotFoundException)
            {
                // Frame 1 is the caller of GetDeviceId, so the exception reports the caller's
                // method and source line; the line is 0 when no symbol information is available.
                var frame = new System.Diagnostics.StackFrame(1, true);
                var method = frame.GetMethod();
                var methodDetails = method.ToString();
                var fileLineNumber = (uint)frame.GetFileLineNumber();
                throw new NemesisException($"Unable to locate adapter vendor {vendorName} in supported adapter vendors" 
                                         + Environment.NewLine, (NemesisExceptionCode_t)146, (NemesisErrorType_t)906, $"Return from {methodDetails}", fileLineNumber);
            }

            return id;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static string LogDlaInfo(object info)
        {
            string retStr = null;
            // Null, empty and whitespace-only descriptions all take the short form without
            // "Description:".
            if (((DlaInfo_t)info).deviceDescription == null || string.IsNullOrWhiteSpace(((DlaInfo_t)info).deviceDescription))
            {
                // CurrentCulture formats deviceId, so the text, and with it a GetDeviceId match,
                // can differ between cultures.
                retStr = string.Format(CultureInfo.CurrentCulture, "ID:{0} Name:{1}", ((DlaInfo_t)info).deviceId, ((DlaInfo_t)info).deviceName);
            }
            else
            {
                retStr = string.Format(CultureInfo.CurrentCulture, "ID:{0} Name:{1} Description:{2}", 
                                         ((DlaInfo_t)info).deviceId, ((DlaInfo_t)info).deviceName, ((DlaInfo_t)info).deviceDescription);
            }
            return retStr;
        }

        public List<string> VendorList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Built fresh on each read, so changes to the returned list do not affect the
                // stored vendors; order follows the dictionary's enumeration.
                List<string> vendorList = new List<string>();
                 foreach (var key in _dlaItems.Keys)
                {
                    vendorList.Add(key);
                }
                return vendorList;
            }
        }

        /// <summary>
        /// Every ByteOrderType value, with no license filtering.
        /// </summary>
        public static Array ByteOrderList => Enum.GetValues(typeof(ByteOrderType));

        public static List<ConnectionType> ConnectionList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                var list = new List<ConnectionType>();

                // SERIAL is offered only with the MON license; with no licensed feature the list
                // is empty.
                if (NemesisLicense.Instance.SupportedMON)
                {
                    list.Add(ConnectionType.SERIAL);
                }

                // CAN is added once when any one of the four CAN-based features is licensed, e.g.
                // Uds alone gives [CAN], MON plus J1939 gives [SERIAL, CAN].
                if(NemesisLicense.Instance.SupportedClip || NemesisLicense.Instance.SupportedJ1939 || NemesisLicense.Instance.SupportedJ1939CPP || NemesisLicense.Instance.SupportedUds)
                {
                    list.Add(ConnectionType.CAN);
                }
                return list;
            }
        }

        public List<string> DeviceList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                var retList = new List<string>();

                // Returns an empty list while CurrentDeviceConfig is still unassigned. A
                // vendor that is set but was not grouped makes the indexer throw
                // KeyNotFoundException.
                if (CurrentDeviceConfig != null && !string.IsNullOrEmpty(CurrentDeviceConfig.DlaVendor))
                {
                    // Each entry is the LogDlaInfo string, which is the form GetDeviceId expects
                    // back.
                    foreach (var devices in _dlaItems[CurrentDeviceConfig.DlaVendor])
                    {
                        retList.Add(LogDlaInfo(devices));
                    }
                }
            
                return retList;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Collection<string> VendorSpecificDeviceList(string adapterVendor)
        {
            var deviceList = new Collection<string>();

            // A null or empty vendor gives an empty collection; an unknown vendor throws
            // KeyNotFoundException directly, unlike GetDeviceId which wraps it in a
            // NemesisException.
            if (!string.IsNullOrEmpty(adapterVendor))
            {
                foreach (var devices in _dlaItems[adapterVendor])
                {
                    deviceList.Add(LogDlaInfo(devices));
                }
            }

            return deviceList;
        }

        public static List<DeviceTypes> DeviceTypeList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Entries follow a fixed order of CLIP, UDS, J1939, J1939CPP, MON, each present
                // only when its license flag is set.
                var tempList = new List<DeviceTypes>();
                if (NemesisLicense.Instance.SupportedClip)
                {
                    tempList.Add(DeviceTypes.CLIP);
                }
                if (NemesisLicense.Instance.SupportedUds)
                {
                    tempList.Add(DeviceTypes.UDS);
                }
                if (NemesisLicense.Instance.SupportedJ1939)
                {
                    tempList.Add(DeviceTypes.J1939);
                }
                if (NemesisLicense.Instance.SupportedJ1939CPP)
                {
                    tempList.Add(DeviceTypes.J1939CPP);
                }
                if (NemesisLicense.Instance.SupportedMON)
                {
                    tempList.Add(DeviceTypes.MON);
                }
                return tempList;
            }
        }

        public DeviceConfig CurrentDeviceConfig
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _currentDeviceConfig;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Null assignments and a value that compares equal by != are ignored, so no
                // handler is moved and no notification is raised.
                if (value != null && _currentDeviceConfig != value)
                {
                    if (_currentDeviceConfig != null)
                    {
                        // Unhooking the old config stops its vendor changes from raising
                        // DeviceList for this instance.
                        _currentDeviceConfig.PropertyChanged -= deviceOptions_PropertyChanged;
                    }
                    // The field is assigned before raising so listeners that read
                    // CurrentDeviceConfig or DeviceList see the new config.
                    _currentDeviceConfig = value;
                    _currentDeviceConfig.PropertyChanged += deviceOptions_PropertyChanged;
                    RaisePropertyChange(Properties.CurrentDeviceConfig);
                    RaisePropertyChange(Properties.DeviceList);
                }
            }
        }

        #endregion

        #region Event Handling

        public event PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void deviceOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a vendor change alters which devices DeviceList returns; other config property
            // changes are not forwarded.
            if (e.PropertyName == "DlaVendor")
            {
                RaisePropertyChange(Properties.DeviceList);
            }
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaisePropertyChange(Properties property)
        {
            // The local copy keeps the delegate stable if a subscriber unsubscribes between the
            // null check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The enum member name is sent as the property name, so it must match a public
                // property exactly for bindings to refresh.
                handler(this, new PropertyChangedEventArgs(property.ToString()));
            }
        }

        /// <summary>
        /// Each member names a public property of this class; renaming one without the other breaks
        /// change notification for that property.
        /// </summary>
        private enum Properties
        {
            DeviceList,
            CurrentDeviceConfig
        }
    }
}
