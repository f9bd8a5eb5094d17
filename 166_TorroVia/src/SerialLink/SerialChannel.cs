/*
 * Buffers byte arrays given to Write and returns them from Read in pieces no longer than the
 * caller's size. Arrays come out in arrival order. An array that is too long is split, and its
 * leftover bytes go to a second queue that Read empties before taking new input. Both queues share
 * one lock object. The constructor's chunk size and protocol are only stored and returned.
 */
using System;
using System.Collections.Generic;

namespace SerialLink
{
    sealed internal class SerialChannel
    {
        /// <summary>
        /// Cleared by Close and checked only by Read, so Write still queues data after Close.
        /// </summary>
        private bool isOpen;
        private short chunkSize;
        private List<byte[]> incomingQueue;
        private List<byte[]> pendingQueue;
        private object syncRoot;
        private TorroVia.Protocol protocol;

        public SerialChannel(short chunkSize, TorroVia.Protocol protocol)
        {
            incomingQueue = new List<byte[]>();
            pendingQueue = new List<byte[]>();
            syncRoot = new object();
            this.chunkSize = chunkSize;
            isOpen = true;
            SetProtocol(protocol);
        }

        public short GetChunkSize()
        {
            return chunkSize;
        }

        public TorroVia.Protocol GetProtocol()
        {
            return protocol;
        }

        public void SetProtocol(TorroVia.Protocol protocol)
        {
            this.protocol = protocol;
        }

        public void Close()
        {
            lock (syncRoot)
            {
                isOpen = false;
            }
        }

        public void Write(byte[] data)
        {
            Enqueue(data);
        }

        /// <summary>
        /// Sets data to null when the channel is closed or both queues are empty. Example with size
        /// 4 after a 10-byte write: the first call returns 4 bytes and queues a 6-byte tail, the
        /// second returns 4 and puts a 2-byte tail back, and the third returns the last 2.
        /// </summary>
        public void Read(out byte[] data, short size)
        {
            data = null;
            if (!isOpen)
            {
                return;
            }

            // Leftover bytes are read first so that a split array is finished before the next
            // written array begins.
            if (GetPendingCount() != 0)
            {
                byte[] pending = DequeuePending();
                if (pending.Length <= size)
                {
                    data = pending;
                    return;
                }

                // With size 0, a non-empty array yields an empty chunk and is put back whole; a
                // negative size makes this allocation throw.
                byte[] chunk = new byte[size];
                Buffer.BlockCopy(pending, 0, chunk, 0, size);
                byte[] remainder = new byte[pending.Length - size];
                Buffer.BlockCopy(pending, size, remainder, 0, remainder.Length);
                lock (syncRoot)
                {
                    // The tail goes to the front rather than the end so that it is the next thing
                    // read.
                    pendingQueue.Insert(0, remainder);
                }
                data = chunk;
                return;
            }

            if (GetQueueCount() == 0)
            {
                return;
            }

            byte[] received = Dequeue();
            if (received.Length <= size)
            {
                data = received;
                return;
            }

            byte[] head = new byte[size];
            byte[] rest = new byte[received.Length - size];
            Buffer.BlockCopy(received, 0, head, 0, size);
            Buffer.BlockCopy(received, size, rest, 0, received.Length - size);
            data = head;
            EnqueuePending(rest);
        }

        private int GetQueueCount()
        {
            lock (syncRoot)
            {
                return incomingQueue.Count;
            }
        }

        private int GetPendingCount()
        {
            lock (syncRoot)
            {
                return pendingQueue.Count;
            }
        }

        private void Enqueue(byte[] data)
        {
            lock (syncRoot)
            {
                incomingQueue.Add(data);
            }
        }

        private void EnqueuePending(byte[] data)
        {
            lock (syncRoot)
            {
                pendingQueue.Add(data);
            }
        }

        private byte[] Dequeue()
        {
            lock (syncRoot)
            {
                byte[] data = incomingQueue[0];
                incomingQueue.RemoveAt(0);
                return data;
            }
        }

        private byte[] DequeuePending()
        {
            lock (syncRoot)
            {
                byte[] data = pendingQueue[0];
                pendingQueue.RemoveAt(0);
                return data;
            }
        }
    }
}
