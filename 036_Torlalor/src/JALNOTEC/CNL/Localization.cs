using System.Reflection;
using System.Resources;

namespace Torlalor.JALNOTEC.CNL.Localization
{
    /// <summary>
    /// The resources of an assembly, under a base name (the .resx name with its namespace) when
    /// one is given.
    /// </summary>
    public class AssemblyResourceManager
    {
        public AssemblyResourceManager(Assembly assembly)
            : this(assembly, null)
        {
        }

        public AssemblyResourceManager(Assembly assembly, string baseName)
        {
            Assembly = assembly;
            BaseName = baseName;
        }

        public Assembly Assembly { get; private set; }

        public string BaseName { get; private set; }

        public ResourceManager GetResourceManager(string baseName)
        {
            return new ResourceManager(baseName, Assembly);
        }

        /// <summary>
        /// The text of the name under the base name; null when there is none.
        /// </summary>
        public string GetString(string name)
        {
            try
            {
                return BaseName == null ? null : GetResourceManager(BaseName).GetString(name);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
