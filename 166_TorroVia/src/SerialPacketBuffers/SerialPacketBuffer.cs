/*
 * Turns bytes passed to Write into the data that Read returns, in chunks no larger than the
 * requested size. Write appends whole arrays to a send queue. Read drains leftovers from the
 * received list first, then takes the next send array. Any part of an array beyond the requested
 * size goes into the received list for later reads. All list access goes through helpers that lock
 * the one shared sync object. The unit id and protocol are only stored and returned.
 */
using System;
using System.Collections.Generic;

using TorroVia;

namespace SerialPacketBuffers
{

    internal sealed class SerialPacketBuffer
    {
        private bool portIsOpen;
        private short id_bytes;
        /// <summary>
        /// Arrays given to Write, in call order, waiting to be read.
        /// </summary>
        private List<byte[]> dataToSend;
        /// <summary>
        /// Tails of arrays cut short by Read, kept so the next Read can return them before anything
        /// new from the send queue.
        /// </summary>
        private List<byte[]> dataReceived;
        /// <summary>
        /// Guards both lists and the open flag when Close clears it.
        /// </summary>
        private object syncObj;
        private Protocol outputProtocol;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SerialPacketBuffer(short unitId, Protocol protocol)
        {
            dataToSend = new List<byte[]>();
            dataReceived = new List<byte[]>();
            syncObj = new object();

            id_bytes = unitId;
            // The buffer starts open, and only Close clears this flag.
            portIsOpen = true;

            SetProtocol(protocol);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Close()
        {
            lock (syncObj)
            {
                portIsOpen = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short UnitId()
        {
            return id_bytes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Protocol Protocol()
        {
            return outputProtocol;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Write(byte[] bytes)
        {
            // Write does not check the open flag, so bytes still queue after Close, but Read will
            // no longer return them.
            AddToSend(bytes);
        }

        /// <summary>
        /// Returns null when the buffer is closed or both lists are empty; otherwise at most size
        /// bytes from a single stored array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Read(out byte[] bytes, short size)
        {
            bytes = null;

            if (portIsOpen)
            {
                // Leftovers are served before new send data so the bytes come out in the order
                // they were written.
                if (GetReceivedCount() != 0)
                {
                    byte[] curr = TakeFirstReceived();
                    // Example: after Write of 10 bytes, Read with size 4 returns 4 and stores 6;
                    // the next Read with size 4 returns 4 and puts 2 back at the front; a third
                    // Read returns those 2.
                    if (curr.Length > size)
                    {
                        byte[] first = new byte[size];
                        byte[] rest = new byte[curr.Length - size];
                        Buffer.BlockCopy(curr, 0, first, 0, size);
                        Buffer.BlockCopy(curr, size, rest, 0, curr.Length - size);

                        bytes = first;

                        lock (syncObj)
                        {
                            // Inserting at index 0 keeps this remainder ahead of any other
                            // leftovers.
                            dataReceived.Insert(0, rest);
                        }
                    }
                    else
                    {
                        bytes = curr;
                    }
                }
                else if (GetSendCount() != 0)
                {
                    byte[] next = TakeFirstToSend();
                    if (next.Length > size)
                    {
                        byte[] first = new byte[size];
                        byte[] last = new byte[next.Length - size];
                        Buffer.BlockCopy(next, 0, first, 0, size);
                        Buffer.BlockCopy(next, size, last, 0, next.Length - size);

                        bytes = first;

                        // The received list was empty on this branch, so appending puts the tail
                        // at the front.
                        AddReceived(last);
                    }
                    else
                    {
                        bytes = next;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddToSend(byte[] input)
        {
            lock (syncObj)
            {
                dataToSend.Add(input);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddReceived(byte[] input)
        {
            lock (syncObj)
            {
                dataReceived.Add(input);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetSendCount()
        {
            int num = 0;
            lock (syncObj)
            {
                num = dataToSend.Count;
            }

            return num;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetReceivedCount()
        {
            int num = 0;
            lock (syncObj)
            {
                num = dataReceived.Count;
            }

            return num;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] TakeFirstToSend()
        {
            byte[] first;

            lock (syncObj)
            {
                // Callers check the count first; on an empty list the indexer would throw
                // ArgumentOutOfRangeException.
                first = dataToSend[0];
                dataToSend.RemoveAt(0);
            }

            return first;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] TakeFirstReceived()
        {
            byte[] curr;

            lock (syncObj)
            {
                curr = dataReceived[0];
                dataReceived.RemoveAt(0);
            }
            return curr;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProtocol(Protocol protocol)
        {
            // The value is only stored here; this class reads it back only through Protocol().
            outputProtocol = protocol;
        }
    }
}
