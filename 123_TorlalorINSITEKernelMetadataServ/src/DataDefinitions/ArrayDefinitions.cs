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
            _provider = provider;
            _arrayMemberParameters = new Dictionary<int, Dictionary<int, IArrayDefinition>>();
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
            IArrayDefinition arrayDefinition = _provider.CreateArrayDefinition(arrayId, detectType);
            if (arrayDefinition != null)
            {
                // Each member parameter is mapped to its array for this detect type.
                foreach (int parameterId in arrayDefinition.Parameters)
                {
                    Dictionary<int, IArrayDefinition> byDetectType;
                    if (!_arrayMemberParameters.TryGetValue(parameterId, out byDetectType))
                    {
                        byDetectType = new Dictionary<int, IArrayDefinition>();
                        _arrayMemberParameters[parameterId] = byDetectType;
                    }
                    byDetectType[detectType] = arrayDefinition;
                }
            }
            return arrayDefinition;
        }

        /// <summary>
        /// Returns how a CoreII array is read and converted; null when the metadata does not say.
        /// </summary>
        /// <param name="arrayId">Value of the array id.</param>
        public ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId)
        {
            return _provider.GetCoreIIArrayInformation(arrayId);
        }
        #endregion
    }
}
