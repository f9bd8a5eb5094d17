using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

namespace TorroVia
{
    public sealed class SerialMockServerFactory
    {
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
                        if (instance == null)
                        {
                            instance = new SerialMockServer();
                            HttpChannel channel = new HttpChannel(1220);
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
