using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Base class for all Array which contains the object of any type in list of object. 
    /// This class also provide the method to return of item in object , item is List<objhect> 
    /// in format string.
    /// </summary>
    /// <remarks>
    /// External usage must be restricted with the Exported Model Types
    /// - Exported Model Types: Types that are generally visible from other projects.
    /// </remarks>
    internal partial class Array : Parameter, IArray
    {
        private List<object> _elements;

        public Array(int id, int connectionId, int sourceAddress) : base(id, connectionId, sourceAddress)
        {
        }

        public int Dimension { get; }
        public Type ElementType { get; internal set; }
        /// <summary>
        /// Count reports the element count only after SetValue has stored a List&lt;object&gt;; any
        /// other raw value, including null before the first read, counts as 1.
        /// </summary>
        public int Count { get { return _rawValue is List<object> ? ((List<object>)_rawValue).Count : 1; } }

#if PREGTIS45_LEFT_OUT // the VARIANT-typed array values (ParameterValueType9, ParameterFactory9, GenericValueCreator over VARIANT elements) exist in no part; no reader makes arrays
        /// <summary>
        /// Set the value for raw value
        /// </summary>
        public override void SetValue(IParameterValue rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            List<object> element = new List<object>();

            var concreteParamValue = rawValue as ParameterValueType9;

            int count = 0;

            // The element count comes from ArraySize when the value is a ParameterValueType9, else
            // from the Int32 array length, which is 0 when that array is null.
            if (parameterFactory is ParameterFactory9)
            {
                if (concreteParamValue != null)
                    count = concreteParamValue.ArraySize;
                else
                    count = rawValue.GetValueAsInt32Array() != null ? rawValue.GetValueAsInt32Array().Length : 0;
            }
            else
            {
                // For a String value the count is the string length, otherwise the number of
                // entries from GetValues.
                count = ((INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(rawValue.ParameterValueType) == INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.String) ? rawValue.GetValueAsString().Length : rawValue.GetValues().Count;
            }

            // A value that is not a ParameterValueType9 is converted element by element in this
            // branch unless it already holds an Array.
            if (!(rawValue.ParameterValue is Array) && (concreteParamValue?.ParameterValueType == null || ((INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(rawValue.ParameterValueType) != INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.String)))
            {
                for (var index = 0; index < count; index++)
                {
                    switch ((INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(rawValue.ParameterValueType))
                    {
                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Boolean:
                            element.Add(parameterFactory.GenericValueCreator(rawValue.GetValues()[index]));
                            break;
                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Int32:
                            // Int32 elements come from Int32ArrayValue on a ParameterValueType9
                            // and from GetValueAsInt32Array otherwise; both are indexed up to
                            // count, so their lengths must be at least count.
                            int intValue = concreteParamValue == null ? rawValue.GetValueAsInt32Array()[index] : concreteParamValue.Int32ArrayValue[index];
                            element.Add(parameterFactory.GenericValueCreator(intValue));
                            break;

                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Enum:
                            element.Add(parameterFactory.GenericValueCreator(rawValue.GetValues()[index]));
                            break;
                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Single:
                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Double:
                            // Single and Double elements read SingleArrayValue from a
                            // ParameterValueType9, otherwise GetValueAsDoubleArray.
                            var tempValue = concreteParamValue == null ? rawValue.GetValueAsDoubleArray()[index] : concreteParamValue.SingleArrayValue[index];
                            element.Add(parameterFactory.GenericValueCreator(tempValue));
                            break;
                        case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Array:
                            {
                                // Nested arrays come from an object[] payload or from a
                                // List<object> payload; if neither matches, objectArray is null
                                // and indexing it throws.
                                var objectArray = rawValue.ParameterValue as object[] != null ? rawValue.ParameterValue as object[]
                                    : concreteParamValue.ParameterValue is List<object> ? ((List<object>)(concreteParamValue.ParameterValue)).ToArray() : null;

                                // Each nested array is built by the factory, gets decimal
                                // precision only when requested, and refreshes its display text
                                // before it is stored.
                                var array = (Array)parameterFactory.GenericValueCreator(new ParameterValueType(rawValue.ParameterValueType, objectArray[index], DecimalPrecision));

                                if (applyDecimalPrecision)
                                {
                                    parameterFactory.ApplyDecimalPrecision(array);
                                }

                                array.UpdateDisplayValue();
                                element.Add(array);
                            }
                            break;
                        default:
                            // Unlisted element types are stored as they arrive, without going
                            // through the factory.
                            element.Add(concreteParamValue == null ? rawValue.GetValues()[index] : concreteParamValue.ArrayValue[index]);
                            break;
                    }
                }
            }
            else
            {
                if ((rawValue.ParameterValue as Array) == null && (concreteParamValue.ParameterValueType != null && (INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(rawValue.ParameterValueType) == INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.String)) //GTIS 3.8 
                {
                    // A String value becomes one element that holds the whole string as an array
                    // of strings.
                    element.Add(parameterFactory.GenericValueCreator(new ParameterValueType(VarType.VT_ARRAY | VarType.VT_BSTR, rawValue.GetValueAsString(), DecimalPrecision)));
                }
                else
                {
                    // The source elements come from an object[] payload or from the raw
                    // List<object> of an Array payload; every entry must be an IParameterValue.
                    var objArray = (rawValue.ParameterValue as object[]) != null ? rawValue.ParameterValue as object[]
                        : ((Array)rawValue.ParameterValue).RawValue is List<object> ?
                            ((List<object>)((Array)rawValue.ParameterValue).RawValue).ToArray() : null;

                    for (var index = 0; index < count; index++)
                    {
                        var genericParam = (IParameterValue)objArray[index];
                        // With a ParameterValueType9, each ArrayValue entry must be an Array whose
                        // raw value is taken as the element value.
                        object paramValue = concreteParamValue == null ? rawValue.GetValues()[index] : ((Array)concreteParamValue.ArrayValue[index]).RawValue;

                        switch ((INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(rawValue.ParameterValueType))
                        {
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Int32:
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Boolean:
                                element.Add(parameterFactory.GenericValueCreator(new ParameterValueType(genericParam.ParameterValueType, paramValue, DecimalPrecision)));
                                break;
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Double:
                                element.Add(parameterFactory.GenericValueCreator(new ParameterValueType(genericParam.ParameterValueType, Convert.ToDouble(paramValue), DecimalPrecision))); //Converted to Double for contracting to Parameter
                                break;
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.String:
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Enum:
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.DateTime:
                                // String, Enum and DateTime elements are passed to the factory as
                                // their ToString text.
                                element.Add(parameterFactory.GenericValueCreator(new ParameterValueType(genericParam.ParameterValueType, paramValue.ToString(), DecimalPrecision))); //Converted to String for contracting to Parameter
                                break;
                            case INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Array:
                                var array = (Array)parameterFactory.GenericValueCreator(new ParameterValueType(rawValue.ParameterValueType, genericParam.ParameterValue, DecimalPrecision));

                                if (applyDecimalPrecision)
                                {
                                    parameterFactory.ApplyDecimalPrecision(array);
                                }

                                array.UpdateDisplayValue();
                                element.Add(array);
                                break;
                            default:
                                element.Add(new ParameterValueType(genericParam.ParameterValueType, paramValue, DecimalPrecision));
                                break;
                        }
                    }
                }
            }
            // _elements and _rawValue end up as the same list, so elements added later appear in
            // both the raw value and Count.
            _elements = element;
            _rawValue = element;
            SetDisplayValue();
        }

#else
        /// <summary>
        /// The array value's children, in the type of their value types, are the elements.
        /// </summary>
        public override void SetValue(IParameterValue rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            base.SetValue(rawValue, parameterFactory, applyDecimalPrecision);
            _elements = _rawValue as List<object> ?? new List<object>();
        }
#endif
        /// <summary>
        /// Add element
        /// </summary>
        public void AddElement<T>(T element)
        {
            // This throws until SetValue has created the list.
            this._elements.Add(element);
        }
        /// <summary>
        /// Add element
        /// </summary>
        public void AddPrimitiveTypeElement(object element)
        {
            this._elements.Add(element);
        }

        /// <summary>
        /// Get the raw value
        /// </summary>
        public override T RawValueAs<T>()
        {
            return (T)_rawValue;
        }

        /// <summary>
        /// Display value
        /// </summary>
        public override string DisplayValue
        {
            get { return _displayValue; }
        }
        /// <summary>
        /// max. value
        /// </summary>
        public override string MaxRawValueForTemplate
        {
            get { return Convert.ToString(Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.Array); }
        }
        /// <summary>
        /// min value
        /// </summary>
        public override string MinRawValueForTemplate
        {
            get { return Convert.ToString(Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.Array); }
        }
        /// <summary>
        /// Return the object item on index number. 
        /// </summary>
        /// <param name="index">item of index</param>
        public object Item(int index)
        {
            return _elements[index];
        }
        public T ItemAs<T>(int index)
        {
            return (T)_elements[index];
        }
        /// <summary>
        /// The BaseParameter can't return an array.  
        /// </summary>
        public string ItemDisplayValue(int index)
        {
            // A parameter element shows its DisplayValue, any other element shows ToString, and a
            // null element shows an empty string.
            return _elements[index] as IParameter == null ? _elements[index] != null ? _elements[index].ToString() : "" : ((IParameter)_elements[index]).DisplayValue;
        }
    }
}
