/*
 * A list of unit groups serving IUnitGroups, where Item returns the group at a given position.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitGroupCollections
{
    internal class UnitGroupList : List<IUnitGroup>, IUnitGroups
    {
        public IUnitGroup Item(int index)
        {
            return base[index];
        }
    }
}
