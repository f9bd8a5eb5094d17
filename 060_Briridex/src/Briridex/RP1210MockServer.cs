/*
 * Simulates an RP1210 adapter in memory. ClientConnect gives each client the lowest free id from 0
 * to 127 and a PacketQueue tagged J1939 or UDS. SendMessage puts a timestamped copy of a message
 * into every other client's queue, and ReadMessage takes the next entry from the caller's own
 * queue. lockObject guards the connection list, and IsConnected takes it again while its callers
 * already hold it. The fpchProtocol bytes from the latest connect are kept so that SendCommand can
 * hand them back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using PacketQueues;

namespace Briridex
{
    /// <summary>
    /// Because this derives from MarshalByRefObject, callers in another application domain reach
    /// this one instance through a proxy rather than getting a copy of it.
    /// </summary>
    public sealed class RP1210MockServer : MarshalByRefObject, IRP1210MockServer
    {
        /// <summary>
        /// This is the zero point for message timestamps, and GetTimestampBytes measures
        /// milliseconds from it.
        /// </summary>
        private DateTime _dateTime;
        /// <summary>
        /// Holds the fpchProtocol bytes from the most recent ClientConnect that supplied them. It
        /// is one slot shared by all clients, so each such connect replaces what an earlier client
        /// stored.
        /// </summary>
        private byte[] _buffer;
        /// <summary>
        /// Holds one queue per connected client. A queue's GetBlockSize() value is the client id
        /// that every lookup in this class matches on.
        /// </summary>
        private List<PacketQueue> _connections;

        private object lockObject;

        public RP1210MockServer()
        {
            _dateTime = DateTime.Now;
            lockObject = new object();
            _connections = new List<PacketQueue>();
        }

        /// <summary>
        /// The factory publishes this one object for as long as the process runs: no lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public short ClientConnect(short deviceId, byte[] protocol, byte[] fpchProtocol, long txBufferSize, long rcvBufferSize, short isAppPacketizingIncomingMsgs)
        {
            // When fpchProtocol is null, the bytes stored by an earlier connect are kept.
            if (fpchProtocol != null)
            {
                _buffer = new byte[fpchProtocol.Length];
                fpchProtocol.CopyTo(_buffer, 0);
            }

            const short connectionLimit = 128;
            Protocol protocolType;

            // Only an exact, case-sensitive "UDS" selects UDS. "uds", or "UDS" followed by a
            // trailing zero byte (which decodes to "UDS\0"), falls through to J1939, as does a
            // null protocol.
            if (protocol == null)
            {
                protocolType = Protocol.J1939;
            }
            else
            {
                var protocolString = Encoding.UTF8.GetString(protocol, 0, protocol.Length);

                if (protocolString.Equals("UDS"))
                {
                    protocolType = Protocol.UDS;
                }
                else
                {
                    protocolType = Protocol.J1939;
                }
            }

            // 131 is what comes back when all 128 ids from 0 to 127 are taken; in that case the
            // loop adds no queue.
            short connectionId = 131;
            var lockTaken = false;
            // Holding the lock across both collecting ids and adding the queue stops two
            // concurrent connects from picking the same id.
            Monitor.Enter(lockObject, ref lockTaken);
            try
            {
                // Ids in use are gathered first and then probed upward from 0, so freed ids are
                // reused. For example, with 0, 1 and 3 in use, the new client gets 2.
                var existingConnectionIds = new List<short>();
                foreach (var c in _connections)
                {
                    existingConnectionIds.Add(c.GetBlockSize());
                }

                for (short id = 0; id < connectionLimit; id++)
                {
                    if (existingConnectionIds.Contains(id))
                    {
                        continue;
                    }

                    connectionId = id;
                    _connections.Add(new PacketQueue(connectionId, protocolType));
                    break;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }

            return connectionId;
        }

        public short ClientDisconnect(short connectionID)
        {
            var lockTaken = false;
            Monitor.Enter(lockObject, ref lockTaken);
            try
            {
                var connections = _connections.GetEnumerator();
                try
                {
                    while (connections.MoveNext())
                    {
                        var current = connections.Current;

                        if (connectionID != current.GetBlockSize())
                        {
                            continue;
                        }

                        current.Resume();
                        // Returning straight after Remove matters here. A List enumerator's
                        // MoveNext throws once the list has changed, while Dispose in the finally
                        // block does not.
                        _connections.Remove(current);
                        return 0;
                    }

                    // Reached when no queue carries this id, including when the client was already
                    // disconnected.
                    return 129;
                }
                finally
                {
                    connections.Dispose();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        public short SendMessage(short clientID, byte[] msg, short messageSize, short notifyStatusOnTX, short blockOnSend)
        {
            var lockTaken = false;
            Monitor.Enter(lockObject, ref lockTaken);
            try
            {
                // IsConnected enters lockObject again on this thread. Monitor locks are
                // re-entrant, so this does not block.
                if (!IsConnected(clientID))
                {
                    return 129;
                }

                if (msg == null)
                {
                    return 129;
                }

                var connections = _connections.GetEnumerator();
                try
                {
                    byte[] newMsg;

                    // The layout follows each receiving queue's protocol, not the sender's. For a
                    // 3-byte msg, a J1939 queue gets 7 bytes (4 timestamp bytes, then msg), and a
                    // UDS queue gets 8 bytes, with a zero byte at index 4.
                    while (connections.MoveNext())
                    {
                        var current = connections.Current;
                        if (Protocol.UDS != current.GetProtocol())
                        {
                            newMsg = new byte[msg.Length + 4];
                            // The timestamp is taken once per queue, so different receivers can
                            // see slightly different times for one send.
                            Array.Copy(GetTimestampBytes(), newMsg, 4);
                            Array.Copy(msg, 0, newMsg, 4, msg.Length);
                        }
                        else
                        {
                            newMsg = new byte[msg.Length + 4 + 1];
                            Array.Copy(GetTimestampBytes(), newMsg, 4);
                            newMsg[4] = 0;
                            Array.Copy(msg, 0, newMsg, 5, msg.Length);
                        }

                        // The sender's own queue is skipped, so a client never reads back what it
                        // sent. With only one client connected, nothing is enqueued and 0 is still
                        // returned.
                        if (current.GetBlockSize() == clientID)
                        {
                            continue;
                        }

                        current.EnqueueAndSignal(newMsg);
                    }

                    return 0;
                }
                finally
                {
                    connections.Dispose();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        public short ReadMessage(short clientID, out byte[] msg, short bufferSize, bool blocking)
        {
            // msg is an out parameter, so it has to be set before any of the early returns.
            msg = null;

            lock (lockObject)
            {
                if (!IsConnected(clientID))
                {
                    return 129;
                }
            }

            PacketQueue connection = null;
            var lockTaken = false;
            // The lookup runs under the lock, but the lock is released before TryDequeue. That way
            // a blocking wait on one queue does not hold lockObject and stop SendMessage from
            // enqueuing for other clients.
            Monitor.Enter(lockObject, ref lockTaken);
            try
            {
                var connections = _connections.GetEnumerator();
                try
                {
                    while (connections.MoveNext())
                    {
                        var current = connections.Current;
                        if (current.GetBlockSize() != clientID)
                        {
                            continue;
                        }

                        connection = current;
                        break;
                    }
                }
                finally
                {
                    connections.Dispose();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }

            // The lock was released between the IsConnected check and this lookup, so the client
            // may have disconnected in the meantime.
            if (connection == null)
            {
                return 129;
            }

            var result = connection.TryDequeue(out msg, bufferSize, blocking);

            // Results map as follows: no message gives 0 whatever TryDequeue returned, and a
            // message with result 0 gives its length. That length includes the 4 timestamp bytes,
            // for example 7 for a 3-byte J1939 payload. Any other result is passed through
            // unchanged.
            if (msg == null)
            {
                return 0;
            }

            if (result == 0)
            {
                return (short)msg.Length;
            }

            return result;
        }

        public string GetErrorMsg(short errorCode)
        {
            // Codes not listed in the switch, such as 145 or 150, return null.
            string msg = null;

            switch (errorCode)
            {
                case 0:
                    msg = "ERR_FAILED_INIT";
                    break;
                case 128:
                    msg = "BAD_DEVICE_ID";
                    break;
                case 129:
                    msg = "ERR_HARDWARE_NOT_RESPONDING";
                    break;
                case 130:
                    msg = "BAD_CLIENT_ID";
                    break;
                case 131:
                    msg = "BAD_PROTOCOL";
                    break;
                case 132:
                    msg = "INVALID_PROTOCOL_STRING";
                    break;
                case 133:
                    msg = "BAD_PARAMETER";
                    break;
                case 134:
                    msg = "ERR_HARDWARE_NOT_RESPONDING";
                    break;
                case 135:
                    msg = "INSUFFICIENT_RESOURCES";
                    break;
                case 136:
                    msg = "EXCEEDED_MAX_CLIENTS";
                    break;
                case 137:
                    msg = "ALREADY_CONNECTED";
                    break;
                case 138:
                    msg = "NOT_CONNECTED";
                    break;
                case 139:
                    msg = "BYTE_SIZE_ERR";
                    break;
                case 140:
                    msg = "BUFFER_FULL";
                    break;
                case 141:
                    msg = "BUFFER_EMPTY";
                    break;
                case 142:
                    msg = "MESSAGE_BUFFER_FULL";
                    break;
                case 143:
                    msg = "MESSAGE_TOO_LONG";
                    break;
                case 144:
                    msg = "NO_MESSAGE_AVAILABLE";
                    break;
                case 146:
                    msg = "SEND_TIMEOUT";
                    break;
                case 148:
                    msg = "NOT_ALLOWED_IN_BLOCKING_MODE";
                    break;
                case 149:
                    msg = "FREE_RESOURCES_ERR";
                    break;
                case 151:
                    msg = "ADDRESS_CLAIMED_ERR";
                    break;
                case 152:
                    msg = "INVALID_LOGGING_STATE";
                    break;
                case 153:
                    msg = "CAN_INT_REGISTER_ERR";
                    break;
                case 154:
                    msg = "FAILED_CONFIGURATION_WRITE";
                    break;
                case 156:
                    msg = "INVALID_STATE";
                    break;
                case 157:
                    msg = "FLEXRAY_CHANNEL_MASK_ERR";
                    break;
                case 159:
                    msg = "COMM_WARMSTART";
                    break;
                case 600:
                    msg = "CAN_BAUD_FAIL";
                    break;
                case 601:
                    msg = "IOT_NOT_ENABLED";
                    break;
                case 602:
                    msg = "AUTHENTICATION_FAIL";
                    break;
            }

            return msg;
        }

        public short GetHardwareStatus(short clientId, byte[] clientInfo, short infoSize, short blockOnRequest)
        {
            // Returns 0 without reading or filling clientInfo.
            return 0;
        }

        public short GetLastErrorMsg(short errorCode, byte[] errorDescription)
        {
            // Returns 0 and leaves errorDescription untouched.
            return 0;
        }

        public short SendCommand(short commandNumber, short clientId, out byte[] clientCommand, short messageSize)
        {
            // Command 0x2d yields the bytes stored by the latest ClientConnect that passed
            // fpchProtocol, or null if none has. Every other command number yields null, and 0 is
            // returned in both cases.
            switch (commandNumber)
            {
                case 0x2d:
                    {
                        clientCommand = _buffer;
                        break;
                    }
                default:
                    {
                        clientCommand = null;
                        break;
                    }
            }

            return 0;
        }

        /// <summary>
        /// Returns true at the first queue whose GetBlockSize() equals id, and false when the list
        /// is empty or has no match.
        /// </summary>
        private bool IsConnected(short id)
        {
            var connections = _connections.GetEnumerator();
            try
            {
                while (connections.MoveNext())
                {
                    var current = connections.Current;
                    var lockTaken = false;
                    // Both callers already hold lockObject when they get here, so each Enter only
                    // re-enters it and each Exit only undoes that one entry.
                    Monitor.Enter(lockObject, ref lockTaken);
                    try
                    {
                        if (current != null && current.GetBlockSize() == id)
                        {
                            return true;
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }
                }
            }
            finally
            {
                connections.Dispose();
            }

            return false;
        }

        private byte[] GetTimestampBytes()
        {
            // For example, 2.5 s after construction this is 2500 ms. The cast to int drops
            // fractional milliseconds, and BitConverter writes the four bytes in the machine's
            // byte order.
            TimeSpan span = DateTime.Now - _dateTime;
            return BitConverter.GetBytes((int)span.TotalMilliseconds);
        }
    }
}
