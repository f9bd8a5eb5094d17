/*
 * Receives BITS job notifications, records the outcome in two flags and signals the AutoResetEvent
 * supplied by the waiting code, so that code wakes before its timeout and re-reads the job state.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Bits10_0;

namespace Torlalor.UpdateManager.PushLib
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class BitsJobCallback : IBackgroundCopyCallback
    {
        private readonly AutoResetEvent waitHandle;

        /// <summary>
        /// These are volatile because COM chooses the thread that runs the notification methods,
        /// while the flags may be read on another thread.
        /// </summary>
        public volatile bool Downloaded;
        public volatile bool Failed;

        public BitsJobCallback(AutoResetEvent waitHandle)
        {
            this.waitHandle = waitHandle;
        }

        // ------------------------------------------------------
        // JOB SUCCESSFULLY TRANSFERRED
        // ------------------------------------------------------
        public void JobTransferred(IBackgroundCopyJob pJob)
        {
            // Exceptions are swallowed so none escape back into BITS. If Complete throws, the
            // flags stay as they were and the event is not set, so the waiter runs to its timeout.
            try
            {
                pJob.Complete();          // finalize job

                Downloaded = true;
                Failed = false;

                waitHandle.Set();
            }
            catch (Exception)
            {
            }
        }

        // ------------------------------------------------------
        // JOB ERROR (but may still succeed later when resumed)
        // ------------------------------------------------------
        public void JobError(IBackgroundCopyJob pJob, IBackgroundCopyError pError)
        {
            try
            {
                Downloaded = false;
                Failed = true;

                if (pError != null)
                {
                    BG_ERROR_CONTEXT context;
                    int errorCode;

                    pError.GetError(out context, out errorCode);
                }

                // The event is signalled even on error, so the waiter polls the state at once and
                // decides whether to retry.
                waitHandle.Set();
            }
            catch (Exception)
            {
            }
        }

        // NOT USED FOR DOWNLOADS
        public void JobModification(IBackgroundCopyJob pJob, uint dwReserved)
        {
        }
    }
}
