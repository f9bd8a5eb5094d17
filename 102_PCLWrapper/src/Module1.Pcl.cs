using System;

internal partial class Module1
{
	/// <summary>
	/// Checks that a native PCL value is still there before it is read; a released value (its
	/// wrapper disposed) has none.
	/// </summary>
	internal unsafe static void kgk(Disposal.xJ* value)
	{
		if (value == null)
		{
			throw new ObjectDisposedException("PCLValue");
		}
	}
}
