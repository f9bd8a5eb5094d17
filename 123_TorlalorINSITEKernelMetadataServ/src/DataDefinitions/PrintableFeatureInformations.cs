using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;
using System;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Represents a collection of printable featured information objects held in a
    /// PrintableFeaturedInformation object. 
    /// </summary>
    internal class PrintableFeatureInformations : List<IPrintableFeatureInformation>, IPrintableFeatureInformations
    {
        #region Interface Properties

        /// <summary>
        /// Gets an IPrintableFeatureInformation at a specific index
        /// </summary>
        /// <param name="index">Index into the collection of printable feature information items</param>
        /// <returns>An IPrintableFeatureInformation at the specified index</returns>
        public new IPrintableFeatureInformation this[int index]
        {
            get
            {
                // Only the upper bound is checked here; a negative index falls through to the base
                // list, which raises its own out-of-range exception.
                if (index < this.Count)
                {
                    return (IPrintableFeatureInformation)base[index];
                }
                // The exception text is passed as the parameter-name argument, so it appears as
                // the name rather than as the message.
                throw new ArgumentOutOfRangeException(
                    string.Format("MetadataAssemblyBase.PrintableFeatureInformationRequest: index={0} is out of range", 
                        index));
            }
        }

        #endregion Interface Properties
    }
}
