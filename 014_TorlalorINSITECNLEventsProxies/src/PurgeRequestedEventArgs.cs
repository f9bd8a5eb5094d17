namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Common;

    #region PurgeRequestedEventArgs

    /// <summary>
    /// Defines the content of the PurgeRequested event arguments.
    /// </summary>
    [Guid("1BCA2E4B-6EB3-4012-B3E0-49FF43FE7659")]
    public sealed class PurgeRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurgeRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="identifier">
        /// The Identifier of the data to be purged.
        /// </param>
        /// <param name="path">
        /// The Path of the data to be purged.
        /// </param>
        public PurgeRequestedEventArgs(string identifier, string path)
        {
            //// save the input
            this.identifier = identifier;
            // Both strings arrive from COM unchecked and may be null or empty; this class stores
            // them as given and leaves any validation to the handler.
            this.path = path;
        }

        /// <summary>
        /// Gets the Identifier of the data to be purged
        /// </summary>
        public string Identifier
        {
            // Read-only after construction, so every handler of one PurgeRequested call sees the
            // same identifier.
            get { return this.identifier; }
        }

        /// <summary>
        /// Gets the Path of the data to be purged
        /// </summary>
        public string Path
        {
            // The path is not normalised or checked for existence here; a handler that deletes
            // data must validate it before use.
            get { return this.path; }
        }

        /// <summary>
        /// Identifies the system parameter identifier.
        /// </summary>
        private string identifier;

        /// <summary>
        /// Identifies the system parameter path.
        /// </summary>
        private string path;
    }

    #endregion
}
