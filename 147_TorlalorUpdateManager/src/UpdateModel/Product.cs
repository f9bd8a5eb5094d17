namespace Torlalor.UpdateManager.UpdateModel
{
    using System.Collections.Generic;
    using Torlalor.UpdateManager.Utilities;

    /// <summary>
    /// This object represents an update product.
    /// </summary>
    public abstract class Product : DisposableObject
    {
        /// <summary>
        /// Gets the type of the product being updated.
        /// </summary>
        public abstract ProductTypes ProductType { get; }

        /// <summary>
        /// Gets or sets displayable name of the product being updated.
        /// </summary>
        public abstract string DisplayName { get; set; }

        /// <summary>
        /// Given a list of available updates that are not specific to any product,
        /// returns a list of updates relevant to that product.
        /// </summary>
        /// <param name="updates">The complete list of available updates.</param>
        /// <param name="updateLocation">The directory containing updates.</param>
        /// <returns>The complete list of updates that apply to this product.</returns>
        public abstract IEnumerable<Update> BuildUpdateList(IEnumerable<Update> updates, UpdateLocation updateLocation);

        /// <summary>
        /// Whether or not the specified update still applies to this product.
        /// </summary>
        /// <param name="update">An update.</param>
        /// <returns>True if the specified update applies to this product</returns>
        public abstract bool UpdateApplies(Update update);

        /// <summary>
        /// Gets a value indicating whether or not this product is currently running.
        /// </summary>
        public abstract bool Running { get; }

        /// <summary>
        /// Locks the product
        /// </summary>
        public abstract bool Lock();

        /// <summary>
        /// Unlocks the product
        /// </summary>
        public abstract void Unlock();

        /// <summary>
        /// Determines if the Show History button is enabled.
        /// </summary>
        /// <returns>true if the Show History should be enabled. false otherwise.</returns>
        public abstract bool IsShowHistoryEnabled();

        /// <summary>
        /// Determines if this product is installed on this computer.
        /// </summary>
        /// <returns>true if this product is installed. false otherwise.</returns>
        public abstract bool IsInstalled();

        /// <summary>
        /// Returns the language codes that are supported by this product.
        /// </summary>
        /// <returns>The language codes that are supported.</returns>
        public abstract ICollection<string> GetApplicableLanguages();

        /// <summary>
        /// Returns the version of the installed product.
        /// </summary>
        /// <returns>The version of the installed product.</returns>
        public abstract string GetInstalledVersion();

    }
}
