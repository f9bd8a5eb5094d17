namespace Torlalor.UpdateManager
{
    /// <summary>Element names of the Update Manager configuration file (Update_Manager_config.xml).</summary>
    public static class XMLConstants
    {
        /// <summary>The notification type written into the installation log as UMNType1.</summary>
        public const string UMN_TYPE = "UMNType";
        /// <summary>The notification reason written as UMNType2.</summary>
        public const string UMN_REASON = "UMNReason";
        /// <summary>The notification message written as UMNType3.</summary>
        public const string UMN_MESSAGE = "UMNMessage";
    }
}
