/*
 * Declares a COM event interface whose two methods are called by dispatch ID, one when a
 * connection is interrupted and one when it is restored.
 */
namespace CONMANEVENTSLib
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956")]
  [TypeIdentifier]
  [ComImport]
  public interface IConnectionLostEvents
  {
    /// <summary>
    /// The dispatch IDs, not the method names, identify each event to COM, so keep them unchanged.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ConnectionInterrupted();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ConnectionRestored();
  }
}
