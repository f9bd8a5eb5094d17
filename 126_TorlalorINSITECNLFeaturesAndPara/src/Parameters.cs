/*
 * Keeps the parameters in one list, in the order they were added, and exposes them by index, count
 * and enumeration. The public Add builds the Parameter kind that the info's object type selects,
 * initializes it, then appends it; the internal Add appends a parameter that is already built.
 * Sorting reorders the shared list in place, so indexes read before a sort may point to other
 * parameters afterwards.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Comparators;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// The parameters of a feature element (or of a whole module), indexed from 0.
    /// </summary>
    public sealed class Parameters : IParameters
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();
        private readonly int _moduleId;

        public Parameters(int moduleId)
        {
            _moduleId = moduleId;
        }

        public IParameter this[int index]
        {
            // Indexes are 0 to Count - 1; any other index throws ArgumentOutOfRangeException from
            // the list.
            get { return _parameters[index]; }
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>
        /// Creates the parameter its object type asks for, initializes it and adds it.
        /// </summary>
        public IParameter Add(ParameterInfo parameterInfo)
        {
            Parameter parameter;
            switch (parameterInfo.ObjectType)
            {
                case ParameterObjectType.Enumerable:
                    parameter = new EnumerableParameter();
                    break;
                case ParameterObjectType.FeatureExclusive:
                    parameter = new FeatureExclusiveParameter();
                    break;
                // Any other object type gets a plain Parameter.
                default:
                    parameter = new Parameter();
                    break;
            }
            // Initialization comes before the append, so if Initialize throws, nothing is added.
            parameter.Initialize(parameterInfo);
            _parameters.Add(parameter);
            return parameter;
        }

        internal void Add(Parameter parameter)
        {
            _parameters.Add(parameter);
        }

        public void SortParameterRecords(SortOrder order, SortBy sortByAttrib)
        {
            // One test picks both the comparison and the tag, so any SortBy other than
            // ParameterName sorts by key.
            SortParameters(sortByAttrib == SortBy.ParameterName ? (Comparison<Parameter>)ParameterSortHelper.CompareFeaturesByName : ParameterSortHelper.CompareFeaturesByAKey,
                sortByAttrib == SortBy.ParameterName ? SortParameter.ByName : SortParameter.ByAKey);
            if (order == SortOrder.Descending)
            {
                // A descending order reverses the sorted list: A, B, C becomes C, B, A. List.Sort
                // is not stable, so parameters that compare equal may come out in any order.
                _parameters.Reverse();
            }
        }

        internal void SortParameters(Comparison<Parameter> comparison, SortParameter sortParameter)
        {
            _parameters.Sort(comparison);
        }

        /// <summary>The parameter with this id; null when there is none.</summary>
        public Parameter GetBySpecifiedParameterID(int parameterId)
        {
            // When several parameters share an id, the first one in the current order is returned.
            return _parameters.Find(parameter => parameter.Id == parameterId);
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }
    }
}
