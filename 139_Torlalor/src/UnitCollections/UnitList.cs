/*
 * A list of units that also serves as IUnits; Item reads by position and throws when the index is
 * out of range.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitCollections
{
    internal class UnitList : List<IUnit>, IUnits
    {
        public IUnit Item(int index)
        {
            return base[index];
        }
    }
}
