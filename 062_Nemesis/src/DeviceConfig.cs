using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;

using NemesisCore;

namespace Nemesis
{
    /*!
     * @brief   Class definition for handling the device settings.
     *
     * This class derives from IConfiguration Interface and INotifyPropertyChanged
     * interface.IConfiguration interface provides the SaveConfiguration() and
     * LoadConfiguration() methods. INotifyPropertyChanged interface 
     * provides PropertyChanged event which notifies the clients, whenever
     * a property in class changes.
     */
    public class DeviceConfig : INotifyPropertyChanged, IConfiguration
    {
        #region Private Properties.

        /*!
         * @brief   Enum defines all the possible values that can be set
         *          for the DeviceConfig Class properties.
         */
        private enum Properties
        {
            DlaVendor,
            DlaDeviceName,
            DeviceType,
            CbfFilePath,
            DeviceAddr,
            ByteOrder,
            IsByteOrderSelectable,
            J1939Name,
            IsJ1939Name,
            ConnectionType
        }

        /// <summary>
        /// Backing delegate for PropertyChanged. The add and remove accessors update it without a
        /// lock, and RaisePropertyChanged invokes it.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged_;

        /// Property DlaVendor, see @ref _dlaVendor
        private string _dlaVendor;
        /// Property DlaDeviceName, See @ref _dlaDeviceName
        private string _dlaDeviceName;
        /// Property DeviceType, See @ref _deviceType
        private DeviceTypes _deviceType;
        /// Property CbfFilePath, See @ref _cbfFilePath
        private string _cbfFilePath;
        /// Property DeviceAddr, See @ref _deviceAddr
        private int _deviceAddr;
        /// Property J1939Name, See @ref _j1939Name
        private long _j1939Name;
        /// Property IsJ1939Name, See @ref _isJ1939Name
        private bool _isJ1939Name;
        /// Property ByteOrder, See @ref _byteOrder
        private ByteOrderType _byteOrder;
        /// Property Connection, See @ref _connection
        private ConnectionType _connection;
        /// Property IsByteOrderSelectable, See @ref _isByteOrderSelectable
        private bool _isByteOrderSelectable;

        #endregion

        #region Public Events.

        /*!
         * @brief   Occurs when a property value chnages on the "DeviceConfig" object.
         */
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add. Delegate.Combine builds a new delegate, and CompareExchange
                // installs it only if the field still holds the snapshot. If another thread
                // changed it in between, the loop retries with the newer value, so no subscription
                // is lost.
                PropertyChangedEventHandler obj0;
                PropertyChangedEventHandler obj1 = _PropertyChanged_;
                do
                {
                    obj0 = obj1;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(obj0, value);
                    obj1 = Interlocked.CompareExchange(ref _PropertyChanged_, value2, obj0);
                }
                while ((object)obj1 != (object)obj0);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove. Removing a handler that is not
                // subscribed leaves the list unchanged.
                PropertyChangedEventHandler obj0;
                PropertyChangedEventHandler obj1 = _PropertyChanged_;
                do
                {
                    obj0 = obj1;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(obj0, value);
                    obj1 = Interlocked.CompareExchange(ref _PropertyChanged_, value2, obj0);
                }
                while ((object)obj1 != (object)obj0);
            }
        }

        #endregion

        #region Public Functions.

        /*!
         * @brief   Writes the device configuration to the stream.
         *
         * This function writes the vendor, device name, byte order, device
         * address, device type and CBF file path, one per line.
         * This function is a member of the IConfiguration interface.
         *
         * @param[in]   streamWriter  Stream writer object.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveConfiguration(TextWriter streamWriter)
        {
            // With no writer, nothing is written and no error is reported.
            if (streamWriter == null)
            {
                return;
            }

            try
            {
                // The six lines must stay in the same order that LoadConfiguration reads them. A
                // null string is written as an empty line so there are always six lines, and
                // loading turns an empty line back into null.
                streamWriter.WriteLine((DlaVendor == null) ? string.Empty : DlaVendor);
                streamWriter.WriteLine((DlaDeviceName == null) ? string.Empty : DlaDeviceName);
                // Enums are stored as their integer values, so renumbering ByteOrderType or
                // DeviceTypes changes how existing files load.
                streamWriter.WriteLine((int)ByteOrder);
                streamWriter.WriteLine(DeviceAddr);
                streamWriter.WriteLine((int)DeviceType);
                streamWriter.WriteLine((CbfFilePath == null) ? string.Empty : CbfFilePath);
            }
            catch (NemesisException nEx)
            {
                // Re-raises with the save error code but keeps the file and line recorded by the
                // original exception.
                throw new NemesisException(
                    nEx.Message,
                    NemesisExceptionCode_t.ADPERR_CM_FAILED_TO_SAVE_DEVICE_CFG,
                    NemesisErrorType_t.ERROR_SEVERITY_HIGH,
                    nEx.getFileName(),
                    nEx.getLineNumber()
                );
            }
            catch (SystemException sEx)
            {
                // Frame 1 is the caller of this method; NoInlining keeps this method as its own
                // frame. The line number is 0 when no symbol file is available.
                StackFrame stkFrame = new StackFrame(1, true);
                string sourceFile = stkFrame.GetMethod().ToString();
                uint nLineNumber = (uint)stkFrame.GetFileLineNumber();

                throw new NemesisException(
                    sEx.Message,
                    NemesisExceptionCode_t.ADPERR_CM_FAILED_TO_SAVE_DEVICE_CFG,
                    NemesisErrorType_t.ERROR_SEVERITY_HIGH,
                    StringResources.Stack_Trace_Info + sourceFile,
                    nLineNumber
                );
            }
        }

        /*!
         * @brief   Reads the device configuration from the stream.
         *
         * This function reads the vendor, device name, byte order, device
         * address, device type and CBF file path, one per line, and sets
         * the connection type from the device type.
         * This function is a member of the IConfiguration interface.
         *
         * @param[in]   streamReader  Stream reader object.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadConfiguration(TextReader streamReader)
        {
            // With no reader, all properties keep their current values.
            if (streamReader == null)
            {
                return;
            }

            try
            {
                string sLine = streamReader.ReadLine();
                if (string.IsNullOrEmpty(sLine))
                {
                    DlaVendor = null;
                }
                else
                {
                    // Only the vendor is trimmed. The device name and file path keep any
                    // surrounding whitespace.
                    DlaVendor = sLine.Trim();
                }

                string line = streamReader.ReadLine();
                if (string.IsNullOrEmpty(line))
                {
                    DlaDeviceName = null;
                }
                else
                {
                    DlaDeviceName = line;
                }

                // ByteOrder must be set before DeviceType. Loading a J1939 device type forces
                // ByteOrder to LSB, whatever byte order was stored.
                ByteOrder = (ByteOrderType)int.Parse(streamReader.ReadLine(), CultureInfo.CurrentCulture);
                DeviceAddr = int.Parse(streamReader.ReadLine(), CultureInfo.CurrentCulture);
                DeviceType = (DeviceTypes)int.Parse(streamReader.ReadLine(), CultureInfo.CurrentCulture);

                string sFilePath = streamReader.ReadLine();
                if (string.IsNullOrEmpty(sFilePath))
                {
                    CbfFilePath = null;
                }
                else
                {
                    CbfFilePath = sFilePath;
                }

                // Connection is not stored in the file. It is derived here: MON uses SERIAL, and
                // every other type uses CAN.
                if (DeviceTypes.MON == DeviceType)
                {
                    Connection = ConnectionType.SERIAL;
                }
                else
                {
                    Connection = ConnectionType.CAN;
                }
            }
            catch (NemesisException nEx)
            {
                throw new NemesisException(
                    nEx.Message,
                    NemesisExceptionCode_t.ADPERR_CM_FAILED_TO_LOAD_DEVICE_CFG,
                    NemesisErrorType_t.ERROR_SEVERITY_HIGH,
                    nEx.getFileName(),
                    nEx.getLineNumber()
                );
            }
            catch (SystemException sEx)
            {
                StackFrame stkFrame = new StackFrame(1, true);
                string sourceFile = stkFrame.GetMethod().ToString();
                uint nLineNumber = (uint)stkFrame.GetFileLineNumber();

                throw new NemesisException(
                    sEx.Message,
                    NemesisExceptionCode_t.ADPERR_CM_FAILED_TO_LOAD_DEVICE_CFG,
                    NemesisErrorType_t.ERROR_SEVERITY_HIGH,
                    StringResources.Stack_Trace_Info + sourceFile,
                    nLineNumber
                );
            }
        }

        #endregion

        #region Public Properties.

        /// See @ref _dlaVendor
        public string DlaVendor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dlaVendor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the same value returns early, so listeners only hear about real changes.
                // String comparison is by value.
                if (_dlaVendor == value)
                {
                    return;
                }
                _dlaVendor = value;
                RaisePropertyChanged(Properties.DlaVendor);
            }
        }

        /// See @ref _dlaDeviceName
        public string DlaDeviceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dlaDeviceName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_dlaDeviceName != value)
                {
                    _dlaDeviceName = value;
                    RaisePropertyChanged(Properties.DlaDeviceName);
                }
            }
        }

        /// Retrieving Device Id for a module, See @ref _dlaDeviceName.
        public int DeviceId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // if the vendor or device name is null, the lookup is skipped and -1 is returned
                int idValue = -1;
                // Returns -1 when the vendor or device name is null, unless the device type is
                // MON.
                if (_dlaVendor != null && _dlaDeviceName != null)
                {
                    DatalinkConfiguration dlnkCfgs = DatalinkConfiguration.EnsureInstance();

                    // Get the deviceId from Dlnk file 
                    idValue = dlnkCfgs.GetDeviceId(_dlaVendor, _dlaDeviceName);
                }

                // MON devices always report 0. When both names are set, the lookup still runs
                // first, but its result is replaced here.
                if (DeviceTypes.MON == _deviceType)
                {
                    idValue = 0;
                }
                return idValue;
            }
        }

        /// See @ref _byteOrder
        public ByteOrderType ByteOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _byteOrder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_byteOrder != value)
                {
                    _byteOrder = value;
                    RaisePropertyChanged(Properties.ByteOrder);
                }
            }
        }
        
        /// Connection Type (Can/Serial)
        public ConnectionType Connection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == _connection)
                {
                    return;
                }
                _connection = value;
                RaisePropertyChanged(Properties.ConnectionType);
            }
        }

        /// See @ref _isByteOrderSelectable
        public bool IsByteOrderSelectable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isByteOrderSelectable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                if (_isByteOrderSelectable == value)
                {
                    return;
                }
                _isByteOrderSelectable = value;
                RaisePropertyChanged(Properties.IsByteOrderSelectable);
            }
        }

        /// Property DeviceType, See @ref _deviceType.
        public DeviceTypes DeviceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_deviceType != value)
                {
                    _deviceType = value;
                    // J1939 fixes the byte order to LSB. For any other type the byte order becomes
                    // selectable. The ByteOrder or IsByteOrderSelectable notification fires before
                    // the DeviceType notification.
                    if (_deviceType == DeviceTypes.J1939)
                    {
                        ByteOrder = (ByteOrderType.LSB);
                        IsByteOrderSelectable = false;
                    }
                    else
                    {
                        IsByteOrderSelectable = true;
                    }
                    RaisePropertyChanged(Properties.DeviceType);
                }
            }
        }

        /// Property CBF file path, See @ref _cbfFilePath.
        public string CbfFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _cbfFilePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!(_cbfFilePath == value))
                {
                    _cbfFilePath = value;
                    RaisePropertyChanged(Properties.CbfFilePath);
                }
            }
        }

        /// Property Device Address, See @ref _deviceAddr.
        public int DeviceAddr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceAddr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_deviceAddr == value)
                {
                    return;
                }
                _deviceAddr = value;
                RaisePropertyChanged(Properties.DeviceAddr);
            }
        }

        /// Property J1939 Name, See @ref _j1939Name.
        public long J1939Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _j1939Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_j1939Name == value)
                {
                    return;
                }
                _j1939Name = value;
                // IsJ1939Name mirrors whether the name is non-zero. For example, 0 clears it and 5
                // sets it. Its notification fires before J1939Name's.
                if (_j1939Name != 0)
                {
                    IsJ1939Name = true;
                }
                else
                {
                    IsJ1939Name = false;
                }
                RaisePropertyChanged(Properties.J1939Name);
            }
        }

        /// Property IsJ1939Name, See @ref _isJ1939Name.
        private bool IsJ1939Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isJ1939Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isJ1939Name == value)
                {
                    return;
                }
                _isJ1939Name = value;
                RaisePropertyChanged(Properties.IsJ1939Name);
            }
        }


        #endregion

        #region Private Functions.

        /*!
         * @brief   Raises the PropertyChanged event.
         *
         * @param[in]   o   Enum representing the properties.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaisePropertyChanged(Properties o)
        {
            PropertyChangedEventHandler handler = _PropertyChanged_;
            if (handler != null)
            {
                // The event's property name is the enum member's name, for example "DeviceAddr".
                // Renaming a Properties member changes the name that bound views receive.
                handler(this, new PropertyChangedEventArgs(o.ToString()));
            }
        }

        #endregion

        #region Constructors

        /*!
         * @brief   Constructor of class @ref DeviceConfig.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceConfig()
        {
            // Defaults are written to the fields directly. This raises no events and skips the
            // DeviceType setter, so IsByteOrderSelectable is set here to match the CLIP type.
            _deviceType = DeviceTypes.CLIP;
            _byteOrder = ByteOrderType.MSB;
            _isByteOrderSelectable = true;
        }
        #endregion
    }
}
