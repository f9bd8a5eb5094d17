/*
 * Declares a COM event interface with two dispatch members that report a connection being
 * interrupted and then restored.
 */
using System.Runtime.InteropServices;

namespace CONMANEVENTSLib
{
    [ComImport]
    [Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956")]
    [TypeIdentifier]
    public interface IConnectionLostEvents
    {
      [DispId(1)]
      void ConnectionInterrupted ();
      [DispId(2)]
      void ConnectionRestored ();
    }
}
