using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Provides access to properties that define an INSITE unit.</summary>
    [ComVisible(true)]
    [Guid("64F31444-608C-4C12-B045-23490A9453E4")]
    public interface IUnitDefinition
    {
        /// <summary>
        /// Unit ID, the key used by GetUnitShortNameInEnglish.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Short form of the unit name.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Long form of the unit name.
        /// </summary>
        string LongName { get; }
    }
}
