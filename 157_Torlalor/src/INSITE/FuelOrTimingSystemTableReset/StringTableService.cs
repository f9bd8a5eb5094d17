using System.IO;
using System.Resources;
using ADDINFACTORYAPILib.Interfaces;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The feature's string tables: a file name (e.g. "FuelOrTimingSystemTableResetResources_EN.xml",
    /// a table in one language) names the resources of that table in the feature's namespace,
    /// which hold its texts in each language.
    /// </summary>
    internal class StringTableService : IDataService
    {
        public ResourceManager GetStringTable(string fileName)
        {
            string table = Path.GetFileNameWithoutExtension(fileName);
            int language = table.LastIndexOf('_');
            if (language > 0)
            {
                table = table.Substring(0, language);
            }
            return new ResourceManager(typeof(StringTableService).Namespace + "." + table, typeof(StringTableService).Assembly);
        }
    }
}
