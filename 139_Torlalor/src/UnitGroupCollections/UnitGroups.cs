/*
 * Stores unit groups as a list and serves them by zero-based position through IUnitGroups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitGroupCollections
{
    /// <summary>
    ///   Container class for IUnitGroups
    /// </summary>
    class UnitGroups : List<IUnitGroup>, IUnitGroups
    {
        #region IUnitGroups Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IUnitGroup Item(int number)
        {
            // ElementAt uses the list's indexer, so Item(0) returns the first group and an index
            // outside 0..Count-1 throws ArgumentOutOfRangeException.
            return this.ElementAt(number);
        }

        #endregion
    }
}
