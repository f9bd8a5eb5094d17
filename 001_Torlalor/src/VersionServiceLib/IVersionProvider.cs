/*
 * COM interop interface marked as an embedded type identifier, exposing one read-only string
 * property returned as a BStr and dispatched through DispId 7.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable enable
namespace VersionServiceLib
{
  [Guid("A0056151-4DC0-4D3B-9C78-2B87831847D9")]
  [TypeIdentifier]
    [ComImport]
    public interface IVersionProvider
  {
    [DispId(7)]
    string ToolVersionForDisplay
    {
      [DispId(7)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
}
