/*
 * Holds a named collection of parameter groups whose values are set once by the constructor and
 * only read afterwards.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using SortableEntries;

namespace ParameterEntries
{
    class ParameterSet
    {
        #region Fields
        private string name;
        private List<ParameterGroup> parameterGroups;
        #endregion

        #region Properties
        public string Name
        {
            get;
            private set;
        }

        public List<ParameterGroup> ParameterGroups
        {
            get;
            private set;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The list reference is kept as given, so the caller's later changes to that list show
        /// through ParameterGroups.
        /// </summary>
        public ParameterSet(string o, List<ParameterGroup> p)
        {
            Name = o;
            ParameterGroups = p;
        }
        #endregion
    }
}
