/*
 * Lazily creates one SerialMockServer. On that first creation it opens an HTTP remoting channel
 * and publishes the object, so remote callers reach the same instance; later calls return it
 * without locking.
 */
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

namespace TorroVia
{
    public sealed class SerialMockServerFactory
    {
        /// <summary>
        /// Volatile so that the unlocked null check sees a reference assigned by another thread.
        /// </summary>
        private static volatile SerialMockServer instance;
        private static object syncRoot = new object();

        private SerialMockServerFactory()
        {
        }

        public static SerialMockServer Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again under the lock because another thread may have created the
                        // server while this one waited, and creating it twice would register the
                        // channel twice.
                        if (instance == null)
                        {
                            instance = new SerialMockServer();
                            // Bound to the loopback address: the server's clients run on this machine.
                            Hashtable properties = new Hashtable();
                            properties["port"] = 1220;
                            properties["bindTo"] = "127.0.0.1";
                            HttpChannel channel = new HttpChannel(properties, null, null);
                            ChannelServices.RegisterChannel(channel, false);
                            // The factory's own server object is the one remote clients reach.
                            RemotingServices.Marshal(instance, "SerialMockServer");
                        }
                    }
                }
                return instance;
            }
        }
    }
}
