/*
 * Holds byte-array packets between a producer, which calls EnqueueAndSignal, and a reader, which
 * calls TryDequeue, and builds one remoting server for the process. The packet list is guarded by
 * messagesLock, and a manual-reset event wakes a blocked reader when a packet arrives or when
 * Resume marks the queue disconnected, after which TryDequeue returns 148. RP1210MockServerFactory
 * creates a single Briridex.RP1210MockServer on the first read of Instance. It registers an HTTP
 * channel on loopback port 1210 and publishes the server under a URI taken from the Messages
 * table.
 */
namespace PacketQueues {
    internal sealed class PacketQueue
    {
        /// <summary>
        /// Starts true; only Resume clears it. Once it is false, every TryDequeue returns 148
        /// before it looks at the list.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Kept as given to the constructor and returned by GetBlockSize; the dequeue size limit
        /// comes from each caller instead.
        /// </summary>
        private short blockSize;
        private System.Collections.Generic.List < byte[] > messages;
        /// <summary>
        /// Manual reset: once set, it stays set until TryDequeue resets it. A Set with no waiter is
        /// therefore not lost before the next reset.
        /// </summary>
        private System.Threading.ManualResetEvent messageReceivedEvent;
        /// <summary>
        /// Guards the messages list; the connected flag is written under it by Resume.
        /// </summary>
        private object messagesLock;
        private Briridex.Protocol protocol;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PacketQueue(short blockSize, Briridex.Protocol protocol)
        {
            Initialize ( );
            this.messages = new System.Collections.Generic.List < byte[] > ( );
            this.messageReceivedEvent = new System.Threading.ManualResetEvent ( false );
            this.messagesLock = new object ( );

            this.blockSize = blockSize;
            this.connected = true ;
            // The protocol is only stored here, and GetProtocol and SetProtocol read and replace
            // it.
            this.SetProtocol ( protocol ) ;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short GetBlockSize ( )
        {
            return this . blockSize ;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Briridex.Protocol GetProtocol ( )
        {
            return this . protocol ;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProtocol ( Briridex.Protocol protocol )
        {
            this . protocol = protocol ;
        }

        /// <summary>
        /// Appends at the end, and TakeFirstPacket removes from index 0, so packets leave in
        /// arrival order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddPacket ( byte [ ] payload )
        {
            object locker = this . messagesLock ;
            bool lockAquired = false ;
            try
            {
                System.Threading.Monitor.Enter ( locker , ref lockAquired );
                this . messages . Add ( payload ) ;
            }
            finally
            {
                if ( lockAquired )
                {
                    System.Threading.Monitor.Exit ( locker ) ;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetPacketCount ( )
        {
            int result = 0 ;
            object locker = this . messagesLock ;
            bool lockAquired = false ;
            try
            {
                System.Threading.Monitor.Enter ( locker , ref lockAquired );
                result = GetListCount ( this . messages ) ;
            }
            finally
            {
                if ( lockAquired )
                {
                    ReleaseMonitor ( locker );
                }
            }
            return result ;
        }

        /// <summary>
        /// Requires a non-empty list: with no packet, messages[0] throws, and the lock is still
        /// released in finally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte [ ] TakeFirstPacket ( )
        {
            byte [ ] result = null ;
            object locker = this . messagesLock ;
            bool lockAquired = false ;
            try
            {
                System.Threading.Monitor.Enter ( locker , ref lockAquired );
                byte [ ] first = this . messages [ 0 ];
                RemovePacketAt ( this . messages , 0 );
                result = first ;
            }
            finally
            {
                if ( lockAquired )
                {
                    System.Threading.Monitor.Exit ( locker ) ;
                }
            }
            return result ;
        }

        /// <summary>
        /// Clears connected under the lock and then sets the event, so a reader blocked in
        /// TryDequeue wakes, sees the flag and returns 148 with no packet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Resume ( )
        {
            object locker = this . messagesLock ;
            bool lockAquired = false ;
            try
            {
                System.Threading.Monitor.Enter ( locker , ref lockAquired );
                this.connected = false;
            }
            finally
            {
                if ( lockAquired )
                {
                    ReleaseMonitor ( locker );
                }
            }
            SetEvent ( this . messageReceivedEvent ) ;
        }

        /// <summary>
        /// The packet is in the list before the event is set, so a woken reader finds it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EnqueueAndSignal ( byte [ ] message )
        {
            AddPacket ( message ) ;
            SetEvent ( this . messageReceivedEvent ) ;
        }

        /// <summary>
        /// Returns 0 with the oldest packet, 0 with null when the list is empty and wait is false,
        /// 148 when disconnected, and 141 when the packet is longer than size. For example, with
        /// size 8, a 10-byte packet yields 141 and null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public short TryDequeue ( out byte [ ] message , short size , bool wait )
        {
            message = null ;

            // Checked before the list, so a disconnected queue gives 148 even while packets remain
            // in it.
            if ( ! this.connected )
            {
                return 148 ;
            }

            if ( GetPacketCount ( ) == 0 )
            {
                if ( ! wait )
                {
                    message = null ;
                    return 0 ;
                }

                // The event is reset and the count checked again. A packet added between the first
                // count and the reset set the event before the reset cleared it, and the second
                // count still finds that packet, so no wait is entered.
                ResetEvent ( this . messageReceivedEvent ) ;
                if ( GetPacketCount ( ) == 0 )
                {
                    ( ( System.Threading.WaitHandle ) this . messageReceivedEvent ) . WaitOne ( ) ;
                }

                // A wake from Resume leaves the list unchanged, so the flag is tested before a
                // packet is taken.
                if ( ! this.connected )
                {
                    return 148 ;
                }

                message = TakeFirstPacket ( ) ;
                if ( message . Length <= size )
                {
                    return 0 ;
                }

                // The packet has already been removed by TakeFirstPacket, so an oversize packet
                // leaves the queue without reaching the caller.
                message = null ;
                return 141 ;
            }

            // Both paths apply the same size rule: a length equal to size passes, and only a
            // longer packet gives 141.
            message = TakeFirstPacket ( ) ;
            if ( message . Length > size )
            {
                message = null ;
                return 141 ;
            }

            return 0 ;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetListCount ( object o )
        {
            // The argument must be the List<byte[]> of messages, or the cast throws.
            return ( ( System.Collections.Generic.List < byte [ ] > ) o ).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReleaseMonitor ( object o ) { System.Threading.Monitor.Exit ( o ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemovePacketAt ( object o , int i ){ ( ( System.Collections.Generic.List < byte [ ] > ) o ).RemoveAt ( i ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize ( ){ Placeholders . EmptyHelper . Warmup ( ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SetEvent ( object o ) => ( ( System.Threading.EventWaitHandle ) o ).Set();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ResetEvent ( object o ) => ( ( System.Threading.EventWaitHandle ) o ).Reset();
    }
}
namespace Nemesis
{
    public sealed class RP1210MockServerFactory
    {
        /// <summary>
        /// Volatile, so a thread that sees it non-null after the unlocked check sees a fully built
        /// and published server.
        /// </summary>
        private static volatile Briridex.RP1210MockServer instance;
        private static object syncRoot;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RP1210MockServerFactory ( )
        {
            Initialize ( ) ;
        }

        /// <summary>
        /// Double-checked: the outer test skips the lock once the server exists, and the inner test
        /// keeps two first callers from each building and publishing a server.
        /// </summary>
        public static Briridex.RP1210MockServer Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ( instance == null )
                {
                    object locker = syncRoot ;
                    bool lockAquired = false ;
                    try
                    {
                        System.Threading.Monitor.Enter ( locker , ref lockAquired );

                        // Only the first caller to take the lock gets here, so the channel on port
                        // 1210 is registered once per process.
                        if ( instance == null )
                        {
                            instance = new Briridex.RP1210MockServer ( ) ;

                            // Bound to the loopback address: the server's clients run on this machine.
                            System.Collections.Hashtable properties = new System.Collections.Hashtable ( ) ;
                            properties [ "port" ] = 1210 ;
                            properties [ "bindTo" ] = "127.0.0.1" ;
                            System.Runtime.Remoting.Channels.Http.HttpChannel serverChannel = new System.Runtime.Remoting.Channels.Http.HttpChannel ( properties , null , null ) ;
                            RegisterChannel ( serverChannel , false ) ;
                            // The URI is the Messages entry for 0, passed as a string to
                            // RemotingServices.Marshal, which publishes the existing instance at
                            // that URI.
                            Publish ( instance , BoxValue ( 0 ) ) ;
                        }
                    }
                    finally
                    {
                        if ( lockAquired )
                        {
                            System.Threading.Monitor.Exit ( locker ) ;
                        }
                    }
                }

                return instance ;
            }
        }

        /// <summary>
        /// Runs before Instance is first read, so syncRoot is set before any lock on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RP1210MockServerFactory ( )
        {
            Initialize ( ) ;
            syncRoot = new object();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize ( ){ Placeholders . EmptyHelper . Warmup ( ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterChannel ( object o , bool b ){ System . Runtime . Remoting . Channels . ChannelServices . RegisterChannel ( ( System . Runtime . Remoting . Channels . IChannel ) o , b ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System . Type GetTypeFromHandle ( System . RuntimeTypeHandle o ){ return System . Type . GetTypeFromHandle ( o ) ; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object BoxValue ( int m ){ return Localization . Messages . diEE97sja ( m ) ; }

        /// <summary>
        /// Unlike Publish, this registers a type, so the remoting runtime creates the server
        /// objects itself in the given mode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterWellKnownType ( System . Type t , object o , System . Runtime . Remoting . WellKnownObjectMode m  ){ System . Runtime . Remoting . RemotingConfiguration . RegisterWellKnownServiceType ( t , ( string ) o , m ) ; }

        /// <summary>The factory's own server object is the one remote clients reach.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Publish ( System . MarshalByRefObject server , object o ){ System . Runtime . Remoting . RemotingServices . Marshal ( server , ( string ) o ) ; }
    }
}
