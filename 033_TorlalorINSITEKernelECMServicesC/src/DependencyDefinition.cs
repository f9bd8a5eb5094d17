/*
 * Holds one parameter dependency as a plain record behind IDependencyDefinition, with six int
 * properties that each read and write their own private field, with no checks or side effects.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    /// <summary>
    /// This class holds the definition of a parameter dependency.
    /// </summary>
    public class DependencyDefinition : IDependencyDefinition
    {
        private int _accessType;

        private int _parameterId;

        private int _id;

        private int _isBlocking;

        /// <summary>
        /// Backs the ParameterID property, which is a different value from DependencyParameterID.
        /// </summary>
        private int _reliesUpontIdyou;

        /// <summary>
        /// Backs RuleType despite its name, and any int is kept exactly as set.
        /// </summary>
        private int _isActive;

        #region IDependencyDefinition Members

        public int AccessType
        {
            get
            {
                return _accessType;
            }
            set
            {
                _accessType = value;
            }
        }

        /// <summary>
        /// Reads _parameterId, whereas ParameterID reads _reliesUpontIdyou, so these two IDs never
        /// share storage.
        /// </summary>
        public int DependencyParameterID
        {
            get
            {
                return _parameterId;
            }
            set
            {
                _parameterId = value;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// An int, not a bool, and no range is enforced, so callers decide which values count as
        /// blocking.
        /// </summary>
        public int IsBlocking
        {
            get
            {
                return _isBlocking;
            }
            set
            {
                _isBlocking = value;
            }
        }

        public int ParameterID
        {
            get
            {
                return _reliesUpontIdyou;
            }
            set
            {
                _reliesUpontIdyou = value;
            }
        }

        public int RuleType
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }

        #endregion
    }
}
