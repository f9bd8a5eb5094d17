using Torlalor.INSITE.Kernel.DataServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Builds the groups the kernel's data service takes.
	/// </summary>
	public class GroupBuilder
	{
		/// <summary>
		/// Creates an empty IParameterValueGroup: the values an operation takes, by parameter id.
		/// </summary>
		public IParameterValueGroup CreateParameterValueGroup()
		{
			return new ParameterValueGroup();
		}
	}
}
