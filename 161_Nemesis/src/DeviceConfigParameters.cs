namespace Nemesis;

/// <summary>
/// Represents the default configuration parameters for a device, including vendor information, device name, byte
/// order, device type, configuration file path, and device address.
/// </summary>
/// <remarks>Use this class to initialize and manage device-specific settings required for communication with
/// hardware. These parameters are typically used to define how software interacts with a device, including byte
/// order selection and connection type.</remarks>
public class DeviceConfigParameters
{
    private string dlaVendor;
    private string dlaDeviceName;
    private DeviceTypes deviceType;
    private string cbfFilePath;
    private int deviceAddress;
    private long j1939Name;
    private ByteOrderType byteOrder;
    private bool isByteOrderSelectable;
    public string DlaVendor
    {
        get
        {
            return dlaVendor;
        }
        set
        {
            // The string comparison is ordinal and case-sensitive, so a value differing only in
            // case replaces the stored one.
            if (dlaVendor != value)
            {
                dlaVendor = value;
            }
        }
    }

    public string DlaDeviceName
    {
        get
        {
            return dlaDeviceName;
        }
        set
        {
            if (dlaDeviceName != value)
            {
                dlaDeviceName = value;
            }
        }
    }

    public ByteOrderType ByteOrder
    {
        get
        {
            return byteOrder;
        }
        set
        {
            if (byteOrder != value)
            {
                byteOrder = value;
            }
        }
    }

    public bool IsByteOrderSelectable
    {
        get
        {
            return isByteOrderSelectable;
        }
        // Only the DeviceType setter changes this, so callers cannot make the byte order
        // selectable directly.
        private set
        {
            if (isByteOrderSelectable != value)
            {
                isByteOrderSelectable = value;
            }
        }
    }

    public DeviceTypes DeviceType
    {
        get
        {
            return deviceType;
        }
        set
        {
            // Assigning the current type again skips the byte-order rules below, so they run only
            // on an actual change.
            if (deviceType != value)
            {
                deviceType = value;

                // The fixed-order type forces little-endian through the ByteOrder setter and makes
                // the byte order not selectable; every other type makes it selectable.
                if (DeviceTypes.J1939 == deviceType)
                {
                    ByteOrder = ByteOrderType.LSB;
                    IsByteOrderSelectable = false;
                }
                else
                {
                    IsByteOrderSelectable = true;
                }
            }
        }
    }

    public string CbfFilePath
    {
        get
        {
            return cbfFilePath;
        }
        set
        {
            if (cbfFilePath != value)
            {
                cbfFilePath = value;
            }
        }
    }

    public int DeviceAddress
    {
        get
        {
            return deviceAddress;
        }
        set
        {
            if (deviceAddress != value)
            {
                deviceAddress = value;
            }
        }
    }


    public long J1939Name
    {
        get
        {
            return j1939Name;
        }
        set
        {
            if (j1939Name != value)
            {
                j1939Name = value;
            }
        }
    }

    /// <summary>
    /// Fields are written directly, not through the setters, so the DeviceType rules do not run
    /// here. IsByteOrderSelectable is set here to match the type passed, and the byte order is kept
    /// as given even for the fixed-order type.
    /// </summary>
    public DeviceConfigParameters(string dlaVendor, string dlaDeviceName, ByteOrderType byteOrder,
        DeviceTypes deviceType, string cbfFilePath, int deviceAddress, long nameJ1939 = 0L)
    {
        // These defaults are overwritten just below; a null argument is stored as null, not as the
        // empty string.
        this.dlaVendor = string.Empty;
        this.dlaDeviceName = string.Empty;
        this.deviceType = DeviceTypes.Unknown;
        this.cbfFilePath = string.Empty;
        this.byteOrder = ByteOrderType.LSB;
        this.dlaVendor = dlaVendor;
        this.dlaDeviceName = dlaDeviceName;
        this.byteOrder = byteOrder;
        this.deviceType = deviceType;
        this.isByteOrderSelectable = deviceType != DeviceTypes.J1939;
        this.cbfFilePath = cbfFilePath;
        this.deviceAddress = deviceAddress;
        // nameJ1939 defaults to 0 when the caller leaves it out.
        j1939Name = nameJ1939;
    }
}
