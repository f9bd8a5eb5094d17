using System;
using System.Collections.Generic;

namespace Torlalor.K2.Utilities.DataStructures
{
    /// <summary>
    /// The ECM's sensor supply voltage (DC): its raw data, two bytes with the low byte first (the
    /// J1939 byte order).
    /// </summary>
    public class CnlEcmGetSensorSupplyVoltageDcResultSuccess : OutputItem
    {
        public byte[] sensorSupplyVoltage { get; private set; }

        public override void Read(IList<object> values)
        {
            ushort raw = Convert.ToUInt16(values[0]);
            sensorSupplyVoltage = new[] { (byte)raw, (byte)(raw >> 8) };
        }
    }
}
