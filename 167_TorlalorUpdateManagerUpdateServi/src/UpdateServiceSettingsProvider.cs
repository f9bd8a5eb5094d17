/*
 * Supplies the provider name and the settings file location to CommonSettingsProvider for the
 * update service.
 */
using System.Collections.Specialized;
using System.IO;
using System.Runtime.CompilerServices;
using Torlalor.UpdateManager;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateService
{
    public sealed class UpdateServiceSettingsProvider : CommonSettingsProvider
    {
        #region Public Methods & Properties

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(string name, NameValueCollection config)
        {
            // Registers under the class name UpdateServiceSettingsProvider, whatever name argument
            // is passed.
            base.Initialize(this.GetType().Name, config);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSettingsFileName()
        {
            // The result is SettingsFolder joined with UpdateService.config.
            return Path.Combine(UpdateManagerConstants.SettingsFolder, "UpdateService.config");
        }
        #endregion
    }
}
