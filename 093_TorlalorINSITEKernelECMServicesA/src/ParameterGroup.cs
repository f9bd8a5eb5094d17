/*
 * A parameter group that is itself a List<int> of parameter ids, with the group id fixed when the
 * group is built.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// A list of parameter ids under a group id.
    /// </summary>
    public class ParameterGroup : List<int>, IParameterGroup
    {
        private int id;

        /// <summary>
        /// Leaves Id at 0 and the list empty.
        /// </summary>
        public ParameterGroup()
        {
        }

        public ParameterGroup(int id, IEnumerable<int> parameterIds)
            : base(parameterIds)
        {
            this.id = id;
        }

        public int Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// Appends every id in order and keeps duplicates; a null list makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public void Add(IList<int> parameterIds)
        {
            this.AddRange(parameterIds);
        }
    }
}
