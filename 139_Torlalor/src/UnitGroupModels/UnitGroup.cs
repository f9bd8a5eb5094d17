/*
 * Describes a unit group through its locale name, resource and group identifiers, its unit
 * families and a custom flag, all set once by the constructor, plus a static ResourceNames map
 * shared by every instance.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitGroupModels
{
    internal class UnitGroup : IUnitGroup
    {
        /// <summary>
        /// A single map that every instance shares; the static constructor creates it empty before
        /// the type is first used.
        /// </summary>
        public static Dictionary<int, string> ResourceNames;

        public UnitGroup(string localeName, string resourceId, string unitGroupId, IUnitFamilies unitFamilies, bool isCustom)
        {
            this.LocaleName = localeName;
            this.ResourceID = resourceId;
            this.UnitGroupID = unitGroupId;
            this.UnitFamilies = unitFamilies;
            this.IsCustom = isCustom;
        }

        static UnitGroup()
        {
            UnitGroup.ResourceNames = new Dictionary<int, string>();
        }

        public string LocaleName { get; private set; }

        public bool IsCustom { get; private set; }

        /// <summary>
        /// Name holds no data of its own and returns ResourceID unchanged.
        /// </summary>
        public string Name
        {
            get
            {
                return this.ResourceID;
            }
        }

        public string ResourceID { get; private set; }

        public string UnitGroupID { get; private set; }

        public IUnitFamilies UnitFamilies { get; private set; }
    }
}
