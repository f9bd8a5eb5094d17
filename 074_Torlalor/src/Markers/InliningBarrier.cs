/*
 * Supplies an empty static method that the JIT never inlines.
 */
using System.Runtime.CompilerServices;

namespace Markers
{
	internal partial class InliningBarrier
	{
		/// <summary>
		/// Each call stays a real call despite the empty body.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DoNothing()
		{
		}
	}
}
