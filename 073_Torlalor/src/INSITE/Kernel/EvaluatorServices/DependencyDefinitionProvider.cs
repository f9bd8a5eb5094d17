using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.CustomEvaluators;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Every member returns a fixed answer and never consults the metadata providers, the
    /// connection or the reader, so results do not depend on the source address or parameter ID
    /// passed in.
    /// </summary>
    class DependencyDefinitionProvider : IDependencyDefinitionProvider
    {
        #region Fields

        private object _syncRoot;
        private IParameterMetadataProvider _parameterMetadataProvider;
        private IConnection _connection;
        private IConfigMetadataProvider _configMetadataProvider;
        private Dictionary<EvaluatorType, IDependencyEvaluator> _evaluatorDictionary;
        private IDesiredValueManager _desiredValueManager;
        private IReader _customReader;

        #endregion

        #region Constructors

        public DependencyDefinitionProvider(IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IReader reader, IConnection connection)
        {
            _parameterMetadataProvider = parameterMetadataProvider;
            _configMetadataProvider = configMetadataProvider;
            _customReader = reader;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter always returns null, even though a reader is supplied to the constructor, and
        /// the setter discards the value.
        /// </summary>
        public IReader Reader
        {
            get { return null; }
            set { }
        }

        #endregion

        #region IDependencyDefinitionProvider Implementation

        public bool IsTISSupported(int sourceAddress, int tisId)
        {
            return true;
        }

        /// <summary>
        /// Both this check and IsWritable always return true, so a parameter reports as blocked and
        /// as writable at the same time.
        /// </summary>
        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            return true;
        }

        /// <summary>
        /// Callers always get 0x00 as the actual source address, whatever the parameter.
        /// </summary>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            actualSourceAddress = 0x00;
            return true;
        }

        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            return true;
        }

        public bool IsWritable(int sourceAddress, int parameterId)
        {
            return true;
        }

        /// <summary>
        /// The value is not kept: GetDesiredValue still yields default(T), for example 0 for int or
        /// null for a reference type, while HasDesiredValue reports true.
        /// </summary>
        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            return true;
        }

        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            return default(T);
        }

        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            return true;
        }

        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            return true;
        }

        /// <summary>
        /// Both limit lookups return null, so callers must handle a missing limit.
        /// </summary>
        public IParameterValue GetLowerLimit(int sourceAddress, int parameterId)
        {
            return null;
        }

        public IParameterValue GetUpperLimit(int sourceAddress, int parameterId)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list; callers that iterate the result need a null
        /// check. The group checks leave the ref list unchanged.
        /// </summary>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            return null;
        }

        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return null;
        }

        public IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return null;
        }

        private Tuple<bool, int> IsParameterDependencyMetLegacy(int parameterId)
        {
            return null;
        }

        private Tuple<List<int>, List<int>> CheckConfigDependenciesLegacy(int parameterId, IList<int> sourceAddresses)
        {
            return null;
        }

        private Tuple<List<int>, List<int>> CheckParameterDependenciesLegacy(int parameterId, IList<int> sourceAddresses)
        {
            return null;
        }

        private EvaluatorType EvaluatorFromOwnership(int configId, int parameterId, AccessType accessType)
        {
            return default(EvaluatorType);
        }

        private IDependencyEvaluator HookupEvaluator(EvaluatorType evaluatorType)
        {
            return null;
        }

        private IDesiredValueManager DesiredValueManager(EvaluatorType evaluatorType)
        {
            return null;
        }

        #endregion
    }
}
