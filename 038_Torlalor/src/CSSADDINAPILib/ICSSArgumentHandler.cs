using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CSSADDINAPILib;

/// <summary>
/// This interface is used by INSITE to pass CSS Arguments to the Add-in.
/// </summary>
[ComImport]
[TypeIdentifier]
[Guid("BB907532-850D-4DB1-A0C9-0A0C551EDBA8")]
public interface ICSSArgumentHandler
{
	/// <summary>
	/// This routine is called by INSITE to pass CSS Arguments to the Add-In.
	/// </summary>
	/// <param name="cssArguments">This parameter contains an XML string representing the arguments passed to the Add-In.</param>
	[DispId(1)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetCSSArguments([In] [MarshalAs(UnmanagedType.BStr)] string cssArguments);
}
