using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper
{
    /// <summary>
    /// The modules the data object models have loaded (kept weakly), and the F&amp;P settings
    /// entries of features and sub-features (KEY, SORTBYFEATURENAME ...). No part supplies an F&amp;P
    /// settings file, so the settings lists stay empty.
    /// </summary>
    internal sealed class CNLLibrary
    {
        private static readonly CNLLibrary instance = new CNLLibrary();
        private readonly List<WeakReference> loadedModules = new List<WeakReference>();

        internal readonly List<FnPSetting> _featureList = new List<FnPSetting>();
        internal readonly List<FnPSetting> _subFeatureList = new List<FnPSetting>();

        internal static CNLLibrary Instance
        {
            get { return instance; }
        }

        internal void AddLoadedModule(Module module)
        {
            lock (this.loadedModules)
            {
                this.loadedModules.RemoveAll(reference => !reference.IsAlive);
                this.loadedModules.Add(new WeakReference(module));
            }
        }

        internal IEnumerable<Module> GetLoadedModules()
        {
            lock (this.loadedModules)
            {
                return this.loadedModules.Select(reference => reference.Target as Module).Where(module => module != null).ToList();
            }
        }
    }

    /// <summary>One entry of the F&amp;P settings.</summary>
    internal class FnPSetting
    {
        public XElement SettingsXmlEntry { get; set; }
    }

    internal static class FnPSettingExtensions
    {
        /// <summary>The attribute of a settings entry; null when it has none.</summary>
        public static XAttribute GetAttribute(this XElement entry, string name)
        {
            return entry.Attribute(name);
        }
    }
}
