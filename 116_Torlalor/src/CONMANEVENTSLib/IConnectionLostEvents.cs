/*
 * Declares a COM-imported dispatch interface whose two callbacks report a connection dropping and
 * coming back.
 */
using System.Runtime.InteropServices;

namespace CONMANEVENTSLib
{
    [ComImport()]
    [Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956")]
    [TypeIdentifier]
    public interface IConnectionLostEvents
    {
        [DispId(1)]
        void ConnectionInterrupted();
        
        [DispId(2)]
        void ConnectionRestored();
    }
}
