namespace PCLWrapper
{
	/// <summary>
	/// Base of the type descriptions; each kind keeps its own native description.
	/// </summary>
	public abstract class PCLTypeDescription
	{
	}
}
