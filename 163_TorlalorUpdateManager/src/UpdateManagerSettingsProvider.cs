/*
 * A settings provider that registers under its own type name and stores its settings in a file
 * named settings.config inside the update manager's settings folder.
 */
using System.Collections.Specialized;

using Torlalor.UpdateManager.Utilities;
using System.IO;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager
{
    /// <summary>
    /// Provides the ability to read and write properties that are serializable.
    /// </summary>
    public sealed class UpdateManagerSettingsProvider : CommonSettingsProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(string name, NameValueCollection config)
        {
            // Ignores the name passed in and registers under the class name.
            base.Initialize(this.GetType().Name, config);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSettingsFileName()
        {
            // The file name is fixed; only the folder comes from the constants.
            return Path.Combine(UpdateManagerConstants.SettingsFolder, "settings.config");
        }
    }
}
