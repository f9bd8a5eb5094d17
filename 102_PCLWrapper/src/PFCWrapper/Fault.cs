using Disposal;

namespace PFCWrapper
{
	/// <summary>
	/// Base of the fault kinds: holds the native fault record it was made from.
	/// </summary>
	public class Fault
	{
		private unsafe NativeFault* _fault;

		public unsafe Fault(NativeFault* fault)
		{
			_fault = fault;
		}
	}
}
