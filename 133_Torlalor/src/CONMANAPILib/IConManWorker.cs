/*
 * Declares the managed view of a COM interface reached through IUnknown by its GUID, with one call
 * taking a service ID as a VARIANT.
 */
namespace CONMANAPILib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C4D8CFE5-4CF5-4885-92CD-10C36318662A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IConManWorker
    {
        /// <summary>
        /// The runtime supplies this body.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShowKeyMessage([In, MarshalAs(UnmanagedType.Struct)] object varSrvcID);
    }
}
