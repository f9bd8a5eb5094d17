using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.AutoConfigure
{
    /// <summary>
    /// Class to hold colection DLAIformations. It allows easy access from legacy code
    /// </summary>
    /// For ComClassInterface
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FEDAEEE9-5B1C-4A5B-BC66-AAC96AED141C"),ComVisible(true)]
    public class DLAInformations : List<IDLAInformation>, IDLAInformations
    {
        #region Public Method
        /// <summary>
        /// Default constructor
        /// </summary>
       
        public DLAInformations()
        {

        }
        /// <summary>
        /// Get one IDLAInformation
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IDLAInformation Item(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the List
            // indexer.
            IDLAInformation DLAInformation = this[index];

            return (DLAInformation);
        }

        /// <summary>
        /// Remove one item from the list
        /// </summary>
        /// <param name="index"></param>
        public void RemoveItem(int index)
        {
            IDLAInformation item = this[index];
            // Remove deletes the first element equal to the item. If the same adapter object also
            // appears at a lower index, that earlier entry is removed instead of the one at index.
            this.Remove(item);
        }
        #endregion Public Method
    }
}
