using System;
using System.Reflection;
using System.Resources;

namespace Torlalor.JALNOTEC.CNL.Localization
{
    /// <summary>
    /// Reads a JALNOTEC add-in's texts from the resources it names.
    /// </summary>
    public class LocalizedStringProvider : Torlalor.INSITE.CNL.Localization.LocalizedStringProvider, ILocalizedStringProvider
    {
        /// <summary>
        /// A provider for the resources of the given base name (the .resx name with its namespace)
        /// in the given assembly.
        /// </summary>
        public static LocalizedStringProvider FromResourceManager(string baseName, Assembly assembly)
        {
            LocalizedStringProvider provider = new LocalizedStringProvider();
            provider.StringTable = new ResourceManager(baseName, assembly);
            return provider;
        }

        public string GetString(Enum id)
        {
            return GetLocalizedString(id.ToString());
        }
    }
}
