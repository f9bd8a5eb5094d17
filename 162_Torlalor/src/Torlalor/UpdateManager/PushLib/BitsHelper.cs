using Bits10_0;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Unmanaged;
using System;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace Torlalor.UpdateManager.PushLib
{
    [Serializable]
    internal sealed class BitsHelper : DisposableObject
    {

        /// <summary>
        /// Ensures COM objects run in an STA apartment, even from a worker thread.
        /// Use this wrapper around every BITS API call.
        /// </summary>
        public static void RunInStaThread(Action action)
        {
            Exception exception = null;

            Thread staThread = new Thread(() =>
            {
                try
                {
                    // Try to initialize COM and check the return code.
                    int hr = DllImports.CoInitializeEx(IntPtr.Zero, DllImports.COINIT.APARTMENTTHREADED);
                    // 0 and 1 both mean success (1 means COM was already initialized on this
                    // thread); 0x80010106 means a different apartment model is already set and is
                    // tolerated.
                    if (hr != 0 && hr != 1 && hr != unchecked((int)0x80010106))
                    {
                        // 0x80010106: Already initialized with different model (allow it gracefully)
                        throw new COMException($"CoInitializeEx failed with HRESULT: 0x{hr:X8}");
                    }

                    action();
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // Runs even when CoInitializeEx reported an error, so every initialize attempt
                    // on this thread is paired with an uninitialize.
                    DllImports.CoUninitialize();
                }
            });

            // The apartment must be set before Start; after the thread has started it can no
            // longer be changed.
            staThread.SetApartmentState(ApartmentState.STA);
            staThread.Start();
            staThread.Join();

            // Rethrowing here resets the exception's stack trace to this method.
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Generic version for functions that return values.
        /// </summary>
        public static T RunInStaThread<T>(Func<T> func)
        {
            T result = default;
            // The closure writes into result, and Join in the other overload guarantees that write
            // is visible before result is returned.
            RunInStaThread(() => result = func());
            return result;
        }
    }
}
