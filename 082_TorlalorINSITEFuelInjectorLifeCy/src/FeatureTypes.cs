using System;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Shared.Types;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// Kind of a message the page logs.
    /// </summary>
    public enum MessageType
    {
        VerboseInformationMessage
    }

    /// <summary>
    /// The frame the presenter is given as its kernel: the page, which places itself.
    /// </summary>
    public interface IKernel
    {
        void SetStatus(FormPosition position);
    }

    /// <summary>
    /// The feature's texts, read from FeatureResources.resx.
    /// </summary>
    internal static class GlobalObjects
    {
        private static ILocalizedStringProvider commonLocalizedStringProvider;

        public static ILocalizedStringProvider CommonLocalizedStringProvider
        {
            get
            {
                if (commonLocalizedStringProvider == null)
                {
                    commonLocalizedStringProvider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
                    commonLocalizedStringProvider.StringTable = FeatureResources.ResourceManager;
                }
                return commonLocalizedStringProvider;
            }
        }
    }

    /// <summary>
    /// The ECM parameters of the monitor. The part names only module 30: its information
    /// parameters and the data acquisition rate take the part's range 0x0082nnnn, a module's
    /// parameter p being 0x0082MMpp (MM the module).
    /// </summary>
    internal static class FeatureTokens
    {
        /// <summary>The ECM's data acquisition rate (Hz), FUEL_INJECTOR_LIFE_CYCLE_DAQ_RATE.</summary>
        public const int DAQRate = 0x00820001;

        public static int GetCommand(int moduleId, int param)
        {
            return 0x00820000 | (moduleId << 8) | param;
        }
    }
}
