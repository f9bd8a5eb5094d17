using System.Configuration;

namespace Torlalor.INSITE.Kernel.CommunicationServices.Common
{
    /// <summary>
    /// The communication library's application settings.
    /// </summary>
    internal sealed class Config : ApplicationSettingsBase
    {
        private static readonly Config _Default = (Config)Synchronized(new Config());

        public static Config Default
        {
            get { return _Default; }
        }

        /// <summary>
        /// Whether the simulator communication goes through SSS.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SSSEnabled
        {
            get { return (bool)this["SSSEnabled"]; }
        }
    }
}
