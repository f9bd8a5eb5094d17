using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Represents the definition of an E-ECM array.
    /// </summary>
    internal class ArrayDefinition : IArrayDefinition
    {
        #region Internal Objects
        private int _id;
        private int _detectType;
        private string _name;
        private IParameterGroup _parameters;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ArrayDefinition class.
        /// </summary>
        /// <param name="Id">Index of the array.</param>
        /// <param name="detectType">Method used to detect the array in an E-ECM.</param>
        /// <param name="name">Name of the array.</param>
        /// <param name="parameters">List of parameters of which the array is composed.</param>
        public ArrayDefinition(int Id, int detectType, string name,
            IEnumerable<int> parameters)
        {
            // The fields are set only here and have no setters, so a definition never changes
            // after it is built.
            _id = Id;
            _detectType = detectType;
            _name = name;
            // The parameter group is given the same Id as the array, which ties the group to this
            // array. The parameter ids are passed through in the order the caller gives them.
            _parameters = new ParameterGroup(Id, parameters);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the Detect Type of the Array.
        /// </summary>
        public int DetectType
        {
            get { return _detectType; }
        }

        /// <summary>
        /// Returns the Id of the Array.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Returns the name of the Array.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the group of parameters of which the array is composed.
        /// </summary>
        public IParameterGroup Parameters
        {
            get { return _parameters; }
        }

        #endregion
    }
}
