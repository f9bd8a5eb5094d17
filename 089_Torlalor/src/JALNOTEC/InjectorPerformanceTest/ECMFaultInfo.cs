/*
 * Holds three strings as a value type; each property's accessors only read or write their private
 * field, so copies of the struct never share later changes.
 */
using System.Runtime.CompilerServices;

namespace Torlalor.JALNOTEC.InjectorPerformanceTest
{
	public struct ECMFaultInfo
	{
		public string FaultCode
		{
			// NoInlining keeps every accessor a real call rather than an inlined field access.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return faultCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				faultCode = value;
			}
		}

		public string FaultCounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return faultCounts;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				faultCounts = value;
			}
		}

		public string FaultActive
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return faultActive;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				faultActive = value;
			}
		}

		/// <summary>
		/// In a default value all three fields are null until set.
		/// </summary>
		private string faultCode;

		private string faultCounts;

		private string faultActive;
	}
}
