/*
 * Models a structured PGN as a set of field parameters keyed by parameter id. Fields are
 * registered one per id with AddFieldParameter. SetValue then routes each member of an incoming
 * structure value to the field with the same id, and that field sets itself. Fields can be read by
 * id string or by position; a field carrying a load error raises it instead of being returned.
 * Template min and max raw values are null for the whole structure.
 */
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    internal class PGNParameter : Parameter, IStructure, IParameter
    {
        /// <summary>
        /// Keyed by each field's ParameterId; a duplicate id raises ParameterAlreadyExists, so each
        /// id maps to one field.
        /// </summary>
        private readonly Dictionary<int, Parameter> _fields = new Dictionary<int, Parameter>();

        public void AddFieldParameter(Parameter parameter)
        {
            var fieldParameter = (Parameter)parameter;

            if (_fields.ContainsKey(fieldParameter.ParameterId))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ParameterAlreadyExists);
            }

            _fields.Add(fieldParameter.ParameterId, fieldParameter);
        }

        public override string MaxRawValueForTemplate
        {
            get
            {
                return null;
            }
        }

        public override string MinRawValueForTemplate
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This method is required to set rawValue to the PGN.
        /// </summary>
        public override void SetValue(IParameterValue rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            // Only structure values are accepted.
            if (rawValue.ParameterValueType == ParameterValueType.Structure)
            {
                // Members are applied in the order rawValue lists them. An id with no matching
                // field raises InvalidParameter only when it is reached, so members before it are
                // already written and the structure is left partly updated.
                foreach (var parameterId in rawValue.ParameterIds)
                {
                    var field = _fields.ContainsKey(parameterId) ? _fields[parameterId] : null;
                    if (field != null)
                    {
                        var rawMemberValue = rawValue[parameterId];
                        field.SetValue(rawMemberValue, parameterFactory, applyDecimalPrecision);
                    }
                    else
                    {
                        throw new ECMServicesException(ECMServicesErrorCodes.InvalidParameter);
                    }
                }
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidParameterType);
            }
        }

        /// <summary>
        /// Returns the number of fields in PGN
        /// </summary>
        public int FieldCount
        {
            get
            {
                return _fields.Count;
            }
        }

        /// <summary>
        /// Returns id's of all the fields PGN
        /// </summary>
        public IEnumerable<int> ParameterIds
        {
            get
            {
                // Returns the dictionary's live key collection, which reflects fields added later.
                return _fields.Keys;
            }
        }

        /// <summary>
        /// Using fieldId of a field inside a PGN, return the IParameter of that field.
        /// </summary>
        public IParameter this[string parameterId]
        {
            get
            {
                // The id must be an integer string or int.Parse throws FormatException; an unknown
                // id returns null, unlike the positional indexer, which throws.
                var id = int.Parse(parameterId);
                var index = _fields.ContainsKey(id) ? _fields[id] : null;
                if (index != null && index.LoadError != null)
                {
                    throw new ECMServicesException(index.LoadError);
                }

                return index;
            }
        }

        /// <summary>
        /// Get the field parameter by index
        /// </summary>
        public IParameter this[int index]
        {
            get
            {
                // Position is the order in which the dictionary enumerates its values, and
                // ElementAt walks them from the start on every call; negative or too-large
                // positions raise InvalidParameter.
                if (index >= 0 && index < _fields.Count)
                {
                    var field = _fields.Values.ElementAt(index);
                    if (field.LoadError != null)
                    {
                        throw new ECMServicesException(field.LoadError);
                    }
                    else
                    {
                        return field;
                    }
                }

                throw new ECMServicesException(ECMServicesErrorCodes.InvalidParameter);
            }
        }
    }
}
