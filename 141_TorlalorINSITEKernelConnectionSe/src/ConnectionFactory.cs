/*
 * Maps a requested ConnectionType to a new concrete Connection and returns null for types it does
 * not build.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// Used only through its static method; being abstract, it is never instantiated.
    /// </summary>
    abstract class ConnectionFactory
    {
        /// <summary>
        /// <para>
        /// Creates and returns Connection interface object of required class.
        /// </para>
        /// </summary>
        /// <param name="connectionType">  Connection Type to be created</param>
        /// <returns> Connection interface object created</returns>
        public static Connection CreateNewConnection(ConnectionType connectionType)
        {
            // The three RP1210 types all call the same CreateInstance with no argument, so the
            // variant is not passed on here; SerialXMITCC returns null without the log entry that
            // an unlisted type gets, and callers must handle null in both cases.
            if (connectionType == ConnectionType.J1939) { return new J1939Connection(); }
            else if (connectionType == ConnectionType.RP1210DotNet) { return RP1210DotNetConnection.CreateInstance(); }
            else if (connectionType == ConnectionType.RP1210DotNetAdaptive) { return RP1210DotNetConnection.CreateInstance(); }
            else if (connectionType == ConnectionType.RP1210DotNetSinglePortSharing) { return RP1210DotNetConnection.CreateInstance(); }

            else if (connectionType == ConnectionType.SerialGTEC) { return new GTECConnection(); }
            else if (connectionType == ConnectionType.SerialST) { return STConnection.CreateInstance(); }
            else if (connectionType == ConnectionType.SerialXMITCC) { return null; }
            else if (connectionType == ConnectionType.TCPIP) { return TCPIPConnection.CreateInstance(); }

            else { Logger.Log(MessageType.Error, "Cannot create Connection object of Type=" + connectionType); return null; }
        }
    }

}
