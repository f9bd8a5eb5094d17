/*
 * Holds a proxy's address, user name, password and port as public fields for CommunicationProvider
 * to build its WebProxy.
 */
using System;

namespace Torlalor.UpdateManager.Utilities
{
    [Serializable]
    public struct ProxyInfo
    {
        /// <summary>
        /// Port value that makes CommunicationProvider use the address alone.
        /// </summary>
        public static readonly Int32 NoPortDefined = -1;


        public String Password;
        public String Username;
        public String Address;
        public Int32 Port;


        public ProxyInfo(String address
            , String username
            , String password
            , Int32 port
            )
        {
            Username = username;
            Password = password;
            Address = address;
            Port = port;
        }
    }
}
