/*
 * Declares an embedded COM interop interface, called by dispatch ID, that reports printer
 * availability and returns a licensed grid object.
 */
using System;
using System.Runtime.InteropServices;

namespace FLEXGRIDHELPERLib
{
	[ComImport]
	[Guid("A54C7DFE-085A-46D9-8DED-10306917114E")]
	[TypeIdentifier]
	public interface IFlexGridHelper
	{
		[DispId(13)]
		bool IsPrinterAvailable();

		[DispId(17)]
		void GetLicensedFlexGrid([MarshalAs(UnmanagedType.IUnknown)] out object pUnkVsFlexGrid);
	}
}
