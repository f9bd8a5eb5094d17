using System;
using ADDINFACTORYAPILib.Interfaces;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The shell's special-features API as the feature reaches it: the parameters injected into the
    /// feature, the feature's name and the loads of its string table.
    /// </summary>
    public static class SFAPI
    {
        private static readonly IDataService stringTable = new StringTableService();

        /// <summary>
        /// An injected parameter (an ECMPropertyPageHelper.InjectedParameters value); null for one
        /// the shell does not inject.
        /// </summary>
        public static object GetParameter(int parameter)
        {
            return parameter == (int)ECMPropertyPageHelper.InjectedParameters.StringTableParameter ? stringTable : null;
        }

        /// <summary>
        /// The feature's name, from its string table.
        /// </summary>
        public static string GetSoftwareFeatureName()
        {
            ILocalizedStringProvider strings = new LocalizedStringProvider { StringTable = stringTable.GetStringTable(FuelOrTimingSystemTableResetConstants.ResourceFileName) };
            return strings.GetString(ResourceStringIDs.Subtitle.ToString());
        }

        /// <summary>
        /// Calls back each time the feature's string table is loaded: it is loaded with the
        /// feature, so the callback runs at once; the texts follow the user's language from there.
        /// </summary>
        public static void SubscribeForStringTableLoad(Action onLoaded)
        {
            onLoaded();
        }
    }
}
