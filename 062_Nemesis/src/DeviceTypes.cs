using System;

namespace Nemesis
{
    //
    // Summary:
    //     ecu supported bus type.
    [Flags]
    public enum DeviceTypes
    {
        //
        // Summary:
        //     ecu supported bus type is None
        None = 0x0,
        //
        // Summary:
        //     ecu supported bus type is J1939
        J1939 = 0x6,
        //
        // Summary:
        //     ecu supported bus type is UDS
        UDS = 0x7,
        //
        // Summary:
        //     ecu supported bus type is CLIP
        CLIP = 0x1,
        //
        // Summary:
        //     ecu supported bus type is J1939CPP
        J1939CPP = 0x2,
        //
        // Summary:
        //     ecu supported bus type is TRACE
        Trace = 0x3,
        //
        // Summary:
        // ecu supported bus type is MON
        MON = 0x9,
        // Types the simulator's other parts name: generic and KWP2000 ECUs, GTIS4 boot/application
        // devices, modem (COM/GSM) and broadcast data, and a type not yet known.
        Generic = 0x4,
        KWP2000 = 0x5,
        GTIS4 = 0x8,
        KWP2000OnCAN = 0xA,
        COM = 0xB,
        GSM = 0xC,
        BROADCAST = 0xD,
        Unknown = 0xF
    }
}
