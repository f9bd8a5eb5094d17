using System.Globalization;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The ECM a feature works on, as the shell hands it to the feature: its name, the shell's
    /// string tables looked up for it and the feature's texts.
    /// </summary>
    public class ECM
    {
        public ECM(ECMPropertyPageHelper helper)
        {
            IConnection connection = helper.ECMServices == null ? null : helper.ECMServices.Connections.Get(helper.ConnectionId);
            IECU ecu = connection == null || connection.Systems.Count == 0 ? null : connection.Systems[0].GetECU(helper.ModuleId);
            Name = ecu == null ? helper.ModuleId.ToString(CultureInfo.InvariantCulture) : ecu.Name;
        }

        /// <summary>
        /// The ECM's name; its id when the ECM is not on the helper's connection.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The text of an entry of one of the shell's string tables (an ECMConstants.StringTable).
        /// The shell's string tables are not in the code: the entry comes back as a placeholder
        /// made from its number.
        /// </summary>
        public string LookUpString(int stringTable, string entry)
        {
            return "#" + entry;
        }

        /// <summary>
        /// A provider of the texts of the string table shipped under the given file name.
        /// </summary>
        public ILocalizedStringProvider NewLocalizedStringProvider(ADDINFACTORYAPILib.Interfaces.IDataService strings, string fileName)
        {
            return new LocalizedStringProvider { StringTable = strings.GetStringTable(fileName) };
        }
    }
}
