namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{

    /// <summary>
    /// Structure containing the blocked state information for a token.
    /// </summary>
    public struct TokenBlockedState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenBlockedState"/> structure.
        /// </summary>
        /// <param name="readBlocked">if set to <c>true</c> [read blocked].</param>
        /// <param name="writeBlocked">if set to <c>true</c> [write blocked].</param>
        /// <param name="writable">if set to <c>true</c> [writable].</param>
        public TokenBlockedState(bool readBlocked, bool writeBlocked, bool writable)
        {
            // ReadBlocked, WriteBlocked and Writable are stored independently, and nothing here
            // keeps them consistent with each other, so any combination is possible, including
            // Writable being true while WriteBlocked is also true.
            ReadBlocked = readBlocked;
            WriteBlocked = writeBlocked;
            Writable = writable;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read blocked.
        /// </summary>
        public bool ReadBlocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is write blocked.
        /// </summary>
        public bool WriteBlocked { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is writable.
        /// </summary>
        public bool Writable { get; set; }
    }
}
