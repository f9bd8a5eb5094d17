/*
 * Holds a unit id with its two names, which MetadataProvider.GetUnitDefinition reads from the XML
 * resources; the fields are set only by the constructor.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// A unit with its short and long name.
    /// </summary>
    internal class UnitDefinition : IUnitDefinition
    {
        private int id;

        private string shortName;

        private string longName;

        /// <summary>
        /// No check is made on the id or names; whatever the XML provider returned is kept as
        /// given.
        /// </summary>
        public UnitDefinition(int id, string shortName, string longName)
        {
            this.id = id;
            this.shortName = shortName;
            this.longName = longName;
        }

        public int Id
        {
            get { return this.id; }
        }

        public string ShortName
        {
            get { return this.shortName; }
        }

        public string LongName
        {
            get { return this.longName; }
        }
    }
}
