using System;
using System.Collections.Generic;
using DDLWrapper;
using Disposal;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DDLWrapper {
    /// <summary>
    ///          This object is responsible for maintaining the DLRp1210Driver
    /// </summary>
    public unsafe partial class DLRp1210Driver : DLDriver {


        //Native driver variables
        private DriverHandle* native_driver;
        private bool disposed;

        private void Cleanup() {
            ReleaseNativeDriver();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool sendMessage(SByte clientID, List<byte> pxTxPdu, UInt16 pduLength) {
            // Forwards with false as the extra argument, so this overload always uses that
            // default.
            return sendMessage(clientID, pxTxPdu, pduLength, false);
        }


        /// <summary>
        /// Performs the actual cleanup and disposal of the RP1210DriverLib's resources
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Both branches release the native driver; only the flag passed to the base class
            // differs.
            if (disposing) {
                //remove all managed objects
                try {
                    this.ReleaseNativeDriver();
                } finally {
                    // Runs in a finally block so the base class still releases its own state even
                    // if releasing the native driver throws.
                    base.Dispose(true);
                }
            } else {
                //we haven't expcliltyl called Dispose() and we are being Garbage Collected,
                //we cannot reference any managed objects
                try {
                    // The finalizer path releases only the native driver, because other managed
                    // objects may already have been collected.
                    this.ReleaseNativeDriver();
                } finally {
                    base.Dispose(false);
                }
            }
        }


    }
}
