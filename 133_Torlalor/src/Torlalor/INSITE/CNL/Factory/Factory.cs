namespace Torlalor.INSITE.CNL.Factory
{
	/// <summary>
	/// Creates the common layer's objects by the interface (or class) they are used through.
	/// </summary>
	public static class Factory
	{
		/// <summary>
		/// A new object of the common-layer class behind T.
		/// </summary>
		public static T CreateInstance<T>()
		{
			return (T)CNL_Factory.Singleton.CreateObject(typeof(T));
		}
	}
}
