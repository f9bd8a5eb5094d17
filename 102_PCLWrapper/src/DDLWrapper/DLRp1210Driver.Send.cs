using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Briridex;
using Disposal;

namespace DDLWrapper {
    public unsafe partial class DLRp1210Driver {

        /// <summary>
        /// Loads the RP1210 driver. The adapter is the code's own RP1210 mock server (Briridex) in
        /// this process.
        /// </summary>
        public DLRp1210Driver() {
            native_driver = (DriverHandle*)Marshal.AllocHGlobal(sizeof(DriverHandle));
            native_driver->api = GCHandle.ToIntPtr(GCHandle.Alloc(Nemesis.RP1210MockServerFactory.Instance));
        }

        /// <summary>
        /// Sends the first pduLength bytes of pxTxPdu for the adapter client clientID; true when
        /// the adapter took them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool sendMessage(SByte clientID, List<byte> pxTxPdu, UInt16 pduLength, [MarshalAs(UnmanagedType.U1)] bool blockOnSend) {
            IRP1210MockServer api = (IRP1210MockServer)GCHandle.FromIntPtr(native_driver->api).Target;
            byte[] pdu = pxTxPdu.GetRange(0, pduLength).ToArray();
            return api.SendMessage(clientID, pdu, (short)pduLength, 0, (short)(blockOnSend ? 1 : 0)) == 0;
        }

        private void ReleaseNativeDriver() {
            if (native_driver != null) {
                GCHandle.FromIntPtr(native_driver->api).Free();
                Marshal.FreeHGlobal((IntPtr)native_driver);
                native_driver = null;
            }
        }
    }
}
