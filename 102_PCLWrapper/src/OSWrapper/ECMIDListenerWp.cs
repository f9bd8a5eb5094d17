using System;
using DDLWrapper;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace OSWrapper {
    public partial class ECMIDListenerWp : PCLListener, IDisposable {

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool waitForEcmId(UInt32 waitTime) {
            // A nonzero native return becomes true and zero becomes false; any nonzero value
            // counts as success.
            byte result = Module1.ifp((ECMIdListener*)_listener, waitTime) == 0 ? (byte)0 : (byte)1; //this returns either true or false
            return result != 0;
        }

        private void ReleaseNative() {


        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Only an explicit Dispose call releases the listener; there is no unmanaged-only
            // cleanup branch here.
            if (disposing) {
                //remove all managed objects
                this.DisposeListener();
            }
        }

        //implementation of IDisposable interface
        public void Dispose() {
            // Runs the managed cleanup before finalization is suppressed.
            Dispose(true);
            //we remove this object class from the GC death queue since we explicitly want to dispose this object/we cannot
            //dispose the object more than once
            GC.SuppressFinalize(this);
        }
    }
}
