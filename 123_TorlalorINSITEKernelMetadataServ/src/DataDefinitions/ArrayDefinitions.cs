using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Represents the array definitions provider.
    /// </summary>
    internal class ArrayDefinitions : IArrayDefinitions
    {
        #region Internal Objects
        private MetadataProvider _provider;
        /// <summary>
        /// Keyed first by member parameter id and then by detect type, so one parameter can map to
        /// a different array for each detect type. It stays null until it is filled.
        /// </summary>
        private Dictionary<int, Dictionary<int, IArrayDefinition>> _arrayMemberParameters = null; // [MemberParameterId][DetectType]
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ArrayDefinitions class.
        /// </summary>
        /// <param name="provider">The metadata provider.</param>
        public ArrayDefinitions(MetadataProvider provider)
        {
           
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the array definition of the specified array.
        /// </summary>
        /// <param name="arrayId">Value of the array id.</param>
        /// <param name="detectType">Value of the detect type.</param>
        /// <returns>Returns all array definition informations.</returns>
        public IArrayDefinition GetArrayDefinition(int arrayId, int detectType)
        {
            return(null);
        }
        #endregion
    }
}
