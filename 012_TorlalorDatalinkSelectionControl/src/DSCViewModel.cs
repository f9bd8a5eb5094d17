using DDLWrapper;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace Torlalor.DatalinkSelectionControl
{
    /// <summary>
    /// Wrapper class that instantiates and defines a Vendor class.  
    /// This class contains Datalink vendor,
    /// device, and channel properties.
    /// </summary>
    public class DSCViewModel : INotifyPropertyChanged
    {
        //Result Codes
        const int INVALID_VENDOR_NAME   = 10;
        const int INVALID_DEVICE_ID     = 20;
        private const int DSC_SUCCESS   = 0;
        private const int DLA_API_NOT_LOADED = 30;

        /// <summary>
        /// A value of -1 means nothing is selected in that list.
        /// </summary>
        private int _vendorSelectedIndex;
        private int _deviceSelectedIndex;
        private int _usableChannelSelectedIndex;

        private Vendors _vendors;
        private string  _driverPrefix;
        /// <summary>
        /// A value of -1 means no device or channel has been chosen yet.
        /// </summary>
        private int     _deviceId;
        private int     _usableChannel;
        private ArrayList _usableChannels;
        private string _vendorLabel;
        private string _deviceLabel;
        private string _usableChannelLabel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor1 - Initializes all member variables.  No driver API is
        /// requested by default.
        /// </summary>
        public DSCViewModel()
        {
            _vendors = new Vendors();
            // No driver API is requested here, so the vendor list stays as Init leaves it until
            // SetDatalinkDriverAPI is called.
            _vendors.Init(false, false, false);

            _driverPrefix           = "";
            _deviceId               = -1;
            _usableChannel          = -1;
            _vendorSelectedIndex    = -1;
            _deviceSelectedIndex    = -1;
            _usableChannelSelectedIndex = -1;
        }

        /// <summary>
        /// Constructor2 - Initializes all member variables.  
        /// </summary>
        /// <param name="RP1210">Set true to request RP1210 support</param>
        /// <param name="J2534"> Set true to request J2534 support</param>
        /// <param name="PCANBasic">Set true to request PCANBasic support</param>
        public DSCViewModel( bool RP1210, bool J2534, bool PCANBasic = false )
        {
            _vendors = new Vendors();
            _vendors.Init(RP1210, J2534, PCANBasic );

            _driverPrefix = "";
            _deviceId = -1;
            _usableChannel = -1;
            _vendorSelectedIndex = -1;
            _deviceSelectedIndex = -1;
            _usableChannelSelectedIndex = -1;
        }

        /// <summary>
        /// VendorList
        /// Returns a list of vendor name strings.  
        /// </summary>
        public List<string> VendorList
        {
            get
            {
                List<string> list = new List<string>();
                // Indexes in VendorSelectedIndex only stay meaningful while VendorInfo()
                // enumerates its keys in the same order on every call, because each read builds a
                // fresh list.
                foreach (string key in _vendors.VendorInfo().Keys)
                {
                    list.Add(key);
                }
                return list;
            }

        }

        /// <summary>
        /// VendorSelectedIndex
        /// </summary>
        public int VendorSelectedIndex
        {
            get { return _vendorSelectedIndex; }
            set
            {
                // Assigning the current value raises no events.
                if( _vendorSelectedIndex != value )
                {
                    _vendorSelectedIndex = value;

                    if (value >= 0)
                    {
                        //Look up the devices of the selected vendor.
                        ArrayList deviceListTemp = (ArrayList)_vendors.VendorInfo()[VendorList[_vendorSelectedIndex]];
                        // The driver prefix comes from the vendor's first device, so the vendor's
                        // list must hold at least one device, and that device's prefix stands for
                        // the whole vendor.
                        Device foundDevice = (Device)deviceListTemp[0];

                        //Set the driver prefix
                        _driverPrefix = foundDevice.prefix_;
                    }

                    // A new vendor invalidates any earlier device and channel, so they return to
                    // -1.
                    _deviceId = -1;
                    _deviceSelectedIndex = -1;
                    _usableChannel = -1;
                    _usableChannelSelectedIndex = -1;

                    //Raise changed event to make sure device list is refreshed.
                    OnPropertyChanged("VendorSelectedIndex");
                    OnPropertyChanged("DeviceList");
                    OnPropertyChanged("DeviceSelectedIndex");
                    OnPropertyChanged("DriverPrefix");
                    OnPropertyChanged("DeviceId");
                    OnPropertyChanged("UsableChannels");
                    OnPropertyChanged("UsableChannel");
                    OnPropertyChanged("UsableChannelsSelectedIndex");
                }
            }
        }

        /// <summary>
        /// DeviceList
        /// Returns a list of device name strings.  
        /// </summary>
        public List<string> DeviceList             
        {
            get
            {
                List<string> list = new List<string>();

                // With no vendor chosen, the list is empty.
                if( VendorSelectedIndex != -1 )
                {  
                    //Look up the devices of the selected vendor.
                    ArrayList deviceListTemp = (ArrayList)_vendors.VendorInfo()[VendorList[VendorSelectedIndex]];

                    foreach (Device device in deviceListTemp)
                    {
                        // Entries read "deviceId : name - description". SetDefaultDeviceId matches
                        // against this whole text, so it depends on this format.
                        list.Add(device.deviceId_.ToString() + " : " + device.name_ + " - " + device.description_ );
                    }
                }
                return list;
            }

        }

        /// <summary>
        /// DeviceSelectedIndex
        /// 
        /// </summary>
        public int DeviceSelectedIndex
        {
            get { return _deviceSelectedIndex; }
            set
            {
                // Assigning the current value raises no events.
                if (value != _deviceSelectedIndex)
                {
                    _deviceSelectedIndex = value;

                    if (value >= 0)
                    {
                        // While the index is briefly -1, UsableChannels returns an empty list, so
                        // listeners raised here see the channel list emptied before the real index
                        // is restored and the events are raised again below.
                        _deviceSelectedIndex = -1;

                        OnPropertyChanged("DeviceId");
                        OnPropertyChanged("DeviceSelectedIndex");
                        OnPropertyChanged("UsableChannels");
                        OnPropertyChanged("UsableChannel");
                        OnPropertyChanged("UsableChannelsSelectedIndex");

                        //Do actual work.
                        _deviceSelectedIndex = value;

                        //Look up the devices of the selected vendor.
                        ArrayList deviceListTemp = (ArrayList)_vendors.VendorInfo()[VendorList[VendorSelectedIndex]];
                        Device foundDevice = (Device)deviceListTemp[_deviceSelectedIndex];

                        //Set the device Id.
                        _deviceId = (int)foundDevice.deviceId_;
                        // Choosing another device drops the earlier channel. The value stays -1
                        // until a channel index is set.
                        _usableChannel = -1;
                        _usableChannelSelectedIndex = -1;

                    }

                    //Raise changed event to make sure device list is refreshed.
                    OnPropertyChanged("DeviceId");
                    OnPropertyChanged("DeviceSelectedIndex");
                    OnPropertyChanged("UsableChannels");
                    OnPropertyChanged("UsableChannel");
                    OnPropertyChanged("UsableChannelsSelectedIndex");
                }
            }
        }

        /// <summary>
        /// UsableChannels
        /// Returns a list of possible choices of channels for the selected device.
        /// </summary>
        public List<int> UsableChannels 
        {
            get
            {
                List<int> channelList = new List<int>();

                // Both a vendor and a device must be chosen, otherwise the list is empty.
                if (VendorSelectedIndex != -1 && DeviceSelectedIndex != -1)
                {
                    ArrayList tempDevice = (ArrayList)_vendors.VendorInfo()[VendorList[VendorSelectedIndex]];
                    Device foundDevice = (Device)tempDevice[DeviceSelectedIndex];
                    // Channels are numbered from 1. For example, 3 available channels give [1, 2,
                    // 3]; zero or fewer give an empty list.
                    for( int i = 1; i <= foundDevice.availableChannels_; ++i )
                    {
                        channelList.Add(i);
                    }
                }

                return channelList;
            }

        }

        /// <summary>
        /// UsableChannelsSelectedIndex
        ///  Performs actual work when a channel is selected.
        /// </summary>
        public int UsableChannelsSelectedIndex
        {
            get { return _usableChannelSelectedIndex; }
            set
            {
                if (value != _usableChannelSelectedIndex)
                {
                    _usableChannelSelectedIndex = value;

                    if (value >= 0)
                    {
                        //Retrieve vendor information.
                        ArrayList tempDevice = (ArrayList)_vendors.VendorInfo()[VendorList[VendorSelectedIndex]];
                        Device foundDevice = (Device)tempDevice[DeviceSelectedIndex];

                        //Rebuild the channel list
                        _usableChannels = new ArrayList();
                        // The selected index maps to channel number index + 1. With 4 channels,
                        // index 2 gives channel 3. This needs a vendor and a device to be chosen,
                        // and the index must be below availableChannels_.
                        for (int i = 1; i <= foundDevice.availableChannels_; ++i)
                        {
                            _usableChannels.Add(i);
                        }

                        //Set the channel.
                        _usableChannel = (int)_usableChannels[_usableChannelSelectedIndex];

                    }

                    //Raise changed event to make sure channel is refreshed.
                    OnPropertyChanged("UsableChannel");
                    OnPropertyChanged("UsableChannelsSelectedIndex");
                }
            }
        }




        /// <summary>
        /// DriverPrefix - Stores the vendor driver name.  This can be J2534 or RP1210 names.
        /// </summary>
        public string DriverPrefix
        {
            get { return _driverPrefix; }
        }

        /// <summary>
        /// DeviceId - Stores the DeviceId for RP1210 and the DeviceId for J2534.
        /// </summary>
        public int DeviceId
        {
            get { return _deviceId; }
        }

        /// <summary>
        /// UsableChannel - This stores the actual channel that can be use.  
        /// </summary>
        public int UsableChannel
        {
            get { return _usableChannel; }
        }


        /// <summary>
        /// DeviceLabel - This stores the label string for the device list.
        /// </summary>
        public string DeviceLabel
        {
            get { return _deviceLabel; }
            set
            {
                _deviceLabel = value;

                OnPropertyChanged("DeviceLabel");
            }
        }

        /// <summary>
        /// VendorLabel - This stores the label string for the vendor list.
        /// </summary>
        public string VendorLabel
        {
            get { return _vendorLabel; }
            set
            {
                _vendorLabel = value;

                OnPropertyChanged("VendorLabel");
            }
        }

        /// <summary>
        /// UsableChannelLabel - This stores the label string for the channel list.
        /// </summary>
        public string UsableChannelLabel
        {
            get { return _usableChannelLabel; }
            set
            {
                _usableChannelLabel = value;

                OnPropertyChanged("UsableChannelLabel");
            }
        }


        /// <summary>
        /// Sets the Datalink driver API type.  NOTE: Retrieving the Vendor names and device names 
        /// can exceed two seconds.  Call asynchronously.
        /// </summary>
        /// <param name="RP1210"></param>
        /// <param name="J2534"></param>
        /// <param name="PCANBasic"></param>
        /// <returns>0 on success or a non zero value</returns>
        public int SetDatalinkDriverAPI(bool RP1210, bool J2534, bool PCANBasic = false)
        {
            // When no API is requested, the call returns 30 without re-initialising, and the
            // current vendors and selections stay as they are.
            if (!RP1210 && !J2534 && !PCANBasic )
            {
                return DLA_API_NOT_LOADED;
            }

            _vendors.Init(RP1210, J2534, PCANBasic );

            //Initialize class members and properties
            _vendorSelectedIndex = -1;
            // These values match the state left by the constructors: -1 means nothing is chosen
            // and the prefix is blank.
            _deviceSelectedIndex = -1;
            _deviceId = -1;
            _driverPrefix = "";
            _usableChannel = -1;
            _usableChannelSelectedIndex = -1;

            // VendorList is raised first so bound lists reload before their selected indexes are
            // read.
            OnPropertyChanged("VendorList");
            OnPropertyChanged("VendorSelectedIndex");
            OnPropertyChanged("DeviceList");
            OnPropertyChanged("DeviceSelectedIndex");
            OnPropertyChanged("DriverPrefix");
            OnPropertyChanged("DeviceId");
            OnPropertyChanged("UsableChannels");
            OnPropertyChanged("UsableChannel");
            OnPropertyChanged("UsableChannelsSelectedIndex");

            return DSC_SUCCESS;
        }


        /// <summary>
        /// This method takes the driver name that has been retrieved from the settings file and searches the vendor viewModel list
        /// for the index that contains that string.  
        /// </summary>
        /// <returns>0 when a matching entry was found, otherwise an error code</returns>
        public int SetDefaultVendorName( string driverPrefix )
        {
            string currValue = null;

            int retVal = INVALID_VENDOR_NAME;

            //Search for matching driver name.
            for (int index = 0; index < VendorList.Count; ++index)
            {
                // VendorList builds a new list on every read, so each pass of the loop enumerates
                // VendorInfo() again.
                currValue = VendorList[index];

                // This is a substring match and the first vendor name containing the prefix wins.
                // A null prefix throws from string.Contains.
                if (currValue.Contains(driverPrefix))
                {
                    // Assigning through the property clears the device and channel choices and
                    // raises the refresh events.
                    VendorSelectedIndex = index;

                    retVal = DSC_SUCCESS;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Performs the search for the device list view model index based on device ID.  
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns>0 when a matching entry was found, otherwise an error code</returns>
        public int SetDefaultDeviceId(string deviceId)
        {
            string currValue = string.Empty;
            int retVal = INVALID_DEVICE_ID;

            //Search for matching device name.
            for (int index = 0; index < DeviceList.Count; ++index)
            {
                // DeviceList builds a new list on every read, so each pass of the loop looks up
                // the vendor's devices again.
                currValue = DeviceList[index];
                // This is a substring match and the first hit wins. For example, an id of "1" also
                // matches "11 : ..." or any name or description containing "1".
                if( currValue.Contains(deviceId) )
                {
                    // Assigning through the property sets DeviceId and clears the chosen channel.
                    DeviceSelectedIndex = index;
                    retVal = DSC_SUCCESS;
                    break;
                }
            }

            return retVal;
        }


        private void OnPropertyChanged(string info)
        {
            // With no subscribers the event is null, and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

    }
}
