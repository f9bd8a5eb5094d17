using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// The label and register range of an ECU's parameters, as the feature hierarchy
    /// (FeatureDefinitions.GetFeaturesHierarchyForParameter) asks a data service for them. The
    /// metadata defines no wide (4555) parameter groups, so each parameter stands alone, and no
    /// register ranges, so a range is empty; the label is the parameter's name.
    /// </summary>
    internal class ParameterProperties
    {
        private readonly Dictionary<int, IParameterProperty> _properties = new Dictionary<int, IParameterProperty>();
        private readonly Func<int, string> _labelOf;

        public ParameterProperties(Func<int, string> labelOf)
        {
            _labelOf = labelOf;
        }

        public IDictionary<int, IParameterProperty> Properties
        {
            get { return _properties; }
        }

        public List<int> Get4555ParameterGroup(int parameterId)
        {
            return new List<int> { parameterId };
        }

        public Dictionary<int, int> Get4555ParameterGroupAsDictionary(int parameterId)
        {
            return new Dictionary<int, int> { { parameterId, 0 } };
        }

        public Dictionary<int, IParameterProperty> FetchConnectableProperties(List<int> parameterIds, int connectionId)
        {
            var map = new Dictionary<int, IParameterProperty>();
            foreach (int parameterId in parameterIds)
            {
                map[parameterId] = GetParameterProperty(parameterId);
            }
            return map;
        }

        public IParameterProperty GetParameterProperty(int parameterId)
        {
            IParameterProperty property;
            if (!_properties.TryGetValue(parameterId, out property))
            {
                property = new Property(_labelOf(parameterId));
                _properties[parameterId] = property;
            }
            return property;
        }

        private class Property : IParameterProperty
        {
            public Property(string label)
            {
                Label = label;
                RegisterRange = string.Empty;
            }

            public string Label { get; private set; }

            public string RegisterRange { get; private set; }
        }
    }
}
