using ECMSERVICESAPILib;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// The connection types the prelube names that ECMSERVICESAPILib.ConnectionTypesEnum (038's
    /// copy of the type library) does not hold, numbered after its last member: the J-K connection,
    /// the count of connection types and the online ECM connection the model works on. The kernel
    /// reports none of them.
    /// </summary>
    public static class ConnectionTypes
    {
        extension(ConnectionTypesEnum)
        {
            public static ConnectionTypesEnum XNL_CONNECTION_J_K
            {
                get { return (ConnectionTypesEnum)8; }
            }

            public static ConnectionTypesEnum XNL_MAX_CONNECTION_TYPES
            {
                get { return (ConnectionTypesEnum)9; }
            }

            public static ConnectionTypesEnum ecmOnline
            {
                get { return (ConnectionTypesEnum)10; }
            }
        }
    }
}
