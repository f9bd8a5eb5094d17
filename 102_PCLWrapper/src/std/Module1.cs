/*
 * Declares a 12-byte native handle struct whose copy and release calls forward to static Module1
 * methods, and a hub holding subscriber lists for four message events. Subscriptions change under
 * a lock, and dispatch reads the current list once before invoking it, so handlers run on the
 * caller's thread. The CAN event is static, so one subscriber list is shared by every hub.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Sequential layout with a fixed 12-byte size reserves the native footprint even though no
    /// managed fields are declared.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct NativeHandle
    {
        [SpecialName]
        public static unsafe void CopyFrom(NativeHandle* destination, NativeHandle* source) => Module1.hkx(destination, source);

        [SpecialName]
        public static unsafe void Release(NativeHandle* handle) => Module1.hle(handle);
    }
}

namespace Disposal
{
    internal class MessageHub
    {
        /// <summary>
        /// Each backing field is null while nobody is subscribed, and Delegate.Remove returns null
        /// once the last handler is removed.
        /// </summary>
        private UnmanagedMessageHandler unmanagedMessageReceived;
        private AsyncMessageHandler asyncMessageReceived;
        private MessageReturnHandler messageRequested;
        private static CanMessageHandler canMessageReceived;

        public event UnmanagedMessageHandler UnmanagedMessageReceived
        {
            // Synchronized on an instance accessor locks the hub itself, so concurrent adds and
            // removes cannot lose a handler through a read-combine-write race.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { unmanagedMessageReceived = (UnmanagedMessageHandler)Delegate.Combine(unmanagedMessageReceived, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { unmanagedMessageReceived = (UnmanagedMessageHandler)Delegate.Remove(unmanagedMessageReceived, value); }
        }

        public event AsyncMessageHandler AsyncMessageReceived
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { asyncMessageReceived = (AsyncMessageHandler)Delegate.Combine(asyncMessageReceived, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { asyncMessageReceived = (AsyncMessageHandler)Delegate.Remove(asyncMessageReceived, value); }
        }

        protected void raise_OnAsyncMessageReceived(uint messageId, uint payload)
        {
            // Copying to a local means a removal on another thread between the null check and the
            // call cannot make the call hit null.
            AsyncMessageHandler handler = asyncMessageReceived;
            if (handler != null)
                handler(messageId, payload);
        }

        public event MessageReturnHandler MessageRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { messageRequested = (MessageReturnHandler)Delegate.Combine(messageRequested, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { messageRequested = (MessageReturnHandler)Delegate.Remove(messageRequested, value); }
        }

        public static event CanMessageHandler CanMessageReceived
        {
            // On a static accessor, Synchronized locks the MessageHub type rather than an
            // instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { canMessageReceived = (CanMessageHandler)Delegate.Combine(canMessageReceived, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { canMessageReceived = (CanMessageHandler)Delegate.Remove(canMessageReceived, value); }
        }

        /// <summary>
        /// Every handler receives the same List instance, so a change one handler makes to data is
        /// seen by the handlers after it.
        /// </summary>
        protected static void raise_OnAsyncCANMessageReceivedMsg(short identifier, List<byte> data)
        {
            CanMessageHandler handler = canMessageReceived;
            if (handler != null)
                handler(identifier, data);
        }

        /// <summary>
        /// Same behaviour as raise_OnAsyncMessageReceived, but public, so code outside the hub can
        /// fire the event.
        /// </summary>
        public void DispatchAsyncMessage(uint messageId, uint payload)
        {
            AsyncMessageHandler handler = asyncMessageReceived;
            if (handler != null)
                handler(messageId, payload);
        }

        public static void DispatchCanMessage(short identifier, List<byte> data)
        {
            CanMessageHandler handler = canMessageReceived;
            if (handler != null)
                handler(identifier, data);
        }

        public unsafe delegate void UnmanagedMessageHandler(pcl.UMsg* message);

        /// <summary>
        /// With several subscribers, invoking the combined delegate returns only the last handler's
        /// value.
        /// </summary>
        public unsafe delegate PCLWrapper.PCLMsgReturnTypeEnum MessageReturnHandler(pcl.UMsg* message);

        public delegate void CanMessageHandler(short identifier, List<byte> data);

        public delegate void AsyncMessageHandler(uint messageId, uint payload);
    }
}
