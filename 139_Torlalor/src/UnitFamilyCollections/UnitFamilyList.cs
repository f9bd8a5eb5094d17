/*
 * A list of unit families serving IUnitFamilies, with lookup by position or by Id.
 */
using System.Collections.Generic;
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitFamilyCollections
{
    internal class UnitFamilyList : List<IUnitFamily>, IUnitFamilies
    {
        public IUnitFamily Item(int index)
        {
            return base[index];
        }

        /// <summary>
        /// The first family with a matching Id wins, and the result is null if none matches.
        /// </summary>
        public IUnitFamily Get(int id)
        {
            return Find(family => family.Id == id);
        }
    }
}
