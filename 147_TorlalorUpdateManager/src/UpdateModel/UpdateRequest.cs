namespace Torlalor.UpdateManager.UpdateModel
{
	/// <summary>
	/// This structure is used to specify how to retrive the updates
	/// </summary>
	public struct UpdateRequest
	{
		/// <summary>
		/// The type of products that the updates apply to
		/// </summary>
		public ProductTypes ProductTypes;

		/// <summary>
		/// The update location specifier
		/// </summary>
		public UpdateLocation UpdateLocation;

		/// <summary>
		/// A string contain the path to where updates are located
		/// </summary>
		public string UpdatesPath;

		/// <summary>
		/// Gets whether to push only updates
		/// </summary>
		public bool PushUpdates;

		public bool UseCachedData;

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateRequest"/> struct.
		/// </summary>
		/// <param name="productTypes">The <see cref="ProductTypes"/> of the update</param>
		/// <param name="updateLocation">The <see cref="UpdateLocation"/> of the update</param>
		/// <param name="pushUpdates">Whether to push only updates</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UpdateRequest(ProductTypes productTypes, UpdateLocation updateLocation, bool pushUpdates, bool useCachedData)
		{
			this.ProductTypes = productTypes;
			this.UpdateLocation = updateLocation;
			this.UpdatesPath = null;
			this.PushUpdates = pushUpdates;
            this.UseCachedData = useCachedData;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateRequest"/> struct.
		/// </summary>
		/// <param name="productTypes">The <see cref="ProductTypes"/> of the update</param>
		/// <param name="updatesPath">Path to location of updates.xml</param>
		/// <param name="pushUpdates">Whether to push only updates</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UpdateRequest(ProductTypes productTypes, string updatesPath, bool pushUpdates, bool useCachedData)
		{
			this.ProductTypes = productTypes;
			this.UpdateLocation = UpdateModel.UpdateLocation.Other;
			this.UpdatesPath = updatesPath;
			this.PushUpdates = pushUpdates;
			this.UseCachedData = useCachedData;
        }
	}
}
