using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Describes one feature for one ECU type: its detect type, its parameters, the parameters it
    /// enables, and the ones the user can select.
    /// </summary>
    internal class FeatureDefinition : IFeatureDefinition
    {
        #region Private Attributes

        private int _id;
        private string _name;
        private int _detectType;
        private IList<int> _parameters;
        private IList<int> _enables;
        private IList<int> _userSelectables;

        #endregion

        #region Construction/Initialization

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FeatureDefinition(int Id, int detectType, string name, IEnumerable<int> parameters, IEnumerable<int> enables, IEnumerable<int> userSelectables)
        {
            _id = Id;
            _detectType = detectType;
            _name = name;
            // The input sequences are copied, so later changes by the caller do not affect this
            // definition. A null argument throws ArgumentNullException.
            _parameters = new List<int>(parameters);
            _enables = new List<int>(enables);
            _userSelectables = new List<int>(userSelectables);
        }
        #endregion

        #region Methods

        public int DetectType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _detectType; }
        }

        /// <summary>
        /// Gets the feature Id
        /// </summary>
        /// <value>The feature id</value>
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _id; }
        }

        /// <summary>
        /// Gets the feature name.
        /// </summary>
        /// <value>The feature name</value>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _name; }
        }

        /// <summary>
        /// Gets a list of parameter ids that this feature definition supports reading/writing of.
        /// </summary>
        /// <value>The parameters that this feature supports reading/writing of.</value>
        public IList<int> Parameters
        {
            // The same list instance is returned each time, so a caller that changes it changes
            // the definition.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _parameters; }
        }

        /// <summary>
        /// Gets a list of paramter ids that are "inferred" by this feature definition.
        /// </summary>
        /// <value>The paramters that are "inferred" by this feature definition.</value>
        public IList<int> Enables
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _enables; }
        }

        public IList<int> UserSelectables
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _userSelectables; }
        }

        #endregion

    } // class
}
