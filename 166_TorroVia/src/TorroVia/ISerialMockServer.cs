using System;

namespace TorroVia
{
    /// <summary>
    /// Defines methods to start a Serial mock server.
    /// </summary>
    public interface ISerialMockServer
    {
        /// <summary>
        /// Connect a client.
        /// </summary>
        /// <param name="clientID">The clients unique identifier.</param>
        /// <returns>A connection ID.</returns>
        short SerialClientConnect(short clientID);

        /// <summary>
        /// Write a file.
        /// </summary>
        /// <param name="clientID">The clients unique identifier.</param>
        /// <param name="buffer">Buffer to write.</param>
        /// <param name="length">Length of buffer in bytes.</param>
        short SerialWriteFile(short clientID, byte[] buffer, short length);

        /// <summary>
        /// Read a file.
        /// </summary>
        /// <param name="clientID">The clients unique identifier.</param>
        /// <param name="buffer">The buffer that receives the data read.</param>
        /// <param name="length">Length of data to read in bytes.</param>
        short SerialReadFile(short clientID, out byte[] buffer, short length);

        /// <summary>
        /// Disconnects the client.
        /// </summary>
        /// <param name="connectionID">The connection identifier.</param>
        short ClientDisconnect(short connectionID);
    }
}
