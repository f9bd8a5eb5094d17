/*
 * Runs a set of in-memory serial channels that remote clients share as a broadcast bus. A client
 * connects to get the lowest free ID from 0 to 127, writes bytes that reach every other connected
 * channel, reads what has arrived on its own channel, and disconnects to free its ID. The value
 * each channel's GetChunkSize returns serves as its ID, and every lookup matches on it.
 * Connections is the only shared state, and each access to it happens under the lock on obj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SerialLink;

namespace TorroVia
{
    public sealed class SerialMockServer : MarshalByRefObject, ISerialMockServer
    {
        /// <summary>
        /// Open channels in connection order, guarded by obj. Their GetChunkSize values stay unique
        /// because SerialClientConnect only hands out IDs that are not already present.
        /// </summary>
        private List<SerialChannel> Connections;
        /// <summary>
        /// Private lock target for Connections, so outside code cannot take the same lock.
        /// </summary>
        private object obj;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SerialMockServer()
        {
            Connections = new List<SerialChannel>();
            obj = new object();
        }

        /// <summary>
        /// The factory publishes this one object for as long as the process runs: no lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short SerialClientConnect(short clientID)
        {
            Protocol protocol = Protocol.Serial;
            bool lockTaken = false;
            object lockObject = obj;

            // 131 lies outside the 0 to 127 range, so it marks the case where no free ID was
            // found. It is returned unchanged, and no channel is added.
            short connectionID = (Int16)131;
            try
            {
                // The ref overload sets lockTaken only once the lock is held, so the finally block
                // never exits a lock that was not entered.
                Monitor.Enter(lockObject, ref lockTaken);
                var existingConnectionIDs = new List<short>();
                foreach (var existingConnection in Connections)
                {
                    existingConnectionIDs.Add(existingConnection.GetChunkSize());
                }
                // Picks the lowest free ID. With IDs 0, 1 and 3 in use, the loop stops at 2.
                for (short ID = 0; ID < 128; ID++)
                {
                    if (!existingConnectionIDs.Contains(ID))
                    {
                        connectionID = ID;
                        break;
                    }
                }
                if (connectionID != (Int16)131)
                {
                    Connections.Add(new SerialChannel(connectionID, protocol));
                }
            }
            finally
            {
                // Ensure that the lock is released.
                if (lockTaken) Monitor.Exit(lockObject);
            }
            return connectionID;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short SerialWriteFile(short clientID, byte[] buffer, short length)
        {
            short returnValue = 0;
            bool lockTaken = false;
            object lockObject = obj;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                foreach (SerialChannel connection in Connections)
                {
                    // isClientConnected takes the same lock again, which does not deadlock because
                    // Monitor is reentrant. If the sender is not itself connected, nothing is
                    // written.
                    if (isClientConnected(clientID) && buffer != null && connection != null)
                    {
                        // Skips the sender's own channel, so a write goes to every other client.
                        // With clients 0, 1 and 2, a write from 1 reaches 0 and 2.
                        if (connection.GetChunkSize() != clientID)
                        {
                            connection.Write(buffer);
                        }
                    }
                }
            }
            finally
            {
                // Ensure that the lock is released.
                if (lockTaken) Monitor.Exit(lockObject);
            }
            return returnValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short SerialReadFile(short clientID, out byte[] buffer, short length)
        {
            short returnValue = 0;
            buffer = null;

            if (isClientConnected(clientID))
            {
                SerialChannel selectedConnection = null;
                object lockObject = obj;
                bool lockTaken = false;

                try
                {
                    // Only the lookup runs under the lock. The Read below runs after the lock is
                    // released, so a slow read does not hold up other clients' connects, writes or
                    // disconnects.
                    Monitor.Enter(lockObject, ref lockTaken);
                    foreach (SerialChannel connection in Connections)
                    {
                        if (connection.GetChunkSize() == clientID)
                        {
                            selectedConnection = connection;
                            break;
                        }
                    }
                }
                finally
                {
                    // Ensure that the lock is released.
                    if (lockTaken) Monitor.Exit(lockObject);
                }

                if (selectedConnection != null)
                {
                    selectedConnection.Read(out buffer, length);
                    if (buffer != null)
                    {
                        // Reports the number of bytes actually handed back. It stays 0 when Read
                        // yields null.
                        returnValue = (Int16)buffer.Length;
                    }
                }
            }

            return returnValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short ClientDisconnect(short connectionID)
        {
            bool lockTaken = false;
            object lockObject = obj;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                short returnValue = 0;
                foreach(SerialChannel connection in Connections)
                {
                    if(connectionID == connection.GetChunkSize())
                    {
                        if(connection != null)
                        {
                            connection.Close();
                        }
                        // Removing from the list inside the foreach works only because the break
                        // follows at once. Continuing the enumeration after the change would throw
                        // InvalidOperationException.
                        Connections.Remove(connection);
                        break;
                    }
                }
                // Returns 0 whether or not the ID was found. The finally block still releases the
                // lock after this return.
                return returnValue;
            }
            finally
            {
                // Ensure that the lock is released.
                if (lockTaken) Monitor.Exit(lockObject);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isClientConnected(short connectionID)
        {
            bool isClientFound = false;
            bool lockTaken = false;
            object lockObject = obj;

            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                foreach (SerialChannel connection in Connections)
                {
                    // Matches on the same GetChunkSize value used as the ID elsewhere and skips
                    // null entries.
                    if (connection != null && connection.GetChunkSize() == connectionID)
                    {
                        isClientFound = true;
                        break;
                    }
                }
            }
            finally
            {
                // Ensure that the lock is released.
                if (lockTaken) Monitor.Exit(lockObject);
            }
            return isClientFound;
        }
    }
}
