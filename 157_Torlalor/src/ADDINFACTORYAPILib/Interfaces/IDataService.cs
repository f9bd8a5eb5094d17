using System.Resources;

namespace ADDINFACTORYAPILib.Interfaces
{
    /// <summary>
    /// The shell's data service of an add-in's texts, which the shell injects into the feature as
    /// its string table: the add-in's string tables, each by the file name it is shipped under.
    /// </summary>
    public interface IDataService
    {
        /// <summary>
        /// The texts of the string table shipped under the given file name.
        /// </summary>
        ResourceManager GetStringTable(string fileName);
    }
}
