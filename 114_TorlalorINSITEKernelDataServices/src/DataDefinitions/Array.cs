/*
 * Holds an ordered list of element objects and exposes it through count and index accessors. The
 * first element added fixes the element type, and every later element must match it. Elements are
 * added with AddElement<T> or AddPrimitiveTypeElement before values arrive. SetValue then hands
 * each incoming raw array entry to the element at the same position, which sets its own value. For
 * time-family arrays the entries are sorted by raw value first and the elements are treated as
 * DateTimeParameter. RawValueAs hands out the element list itself.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    internal class Array : Parameter, IArray, IParameter
    {
        /// <summary>
        /// Element objects in insertion order; position i here receives entry i of the incoming raw
        /// array in SetValue.
        /// </summary>
        private List<object> _arrayItems = new List<object>();
        /// <summary>
        /// Null until the first add (or the internal setter), then compared on every later add.
        /// </summary>
        private Type _elementType;

        public override void SetValue(IParameterValue rawValue, ParameterFactory parameterFactory, bool applyDecimalPrecision)
        {
            // Only array-typed raw values are accepted; any other kind ends in
            // InvalidParameterType.
            if (rawValue.ParameterValueType == ParameterValueType.Array)
            {
                // For time-family arrays the entries are copied out so they can be sorted without
                // touching rawValue, then written in ascending raw order; raw values 30, 10, 20
                // land in elements 0, 1, 2 as 10, 20, 30.
                if (Definition.UnitFamilyId == GTISUnitFamilies.TimeUnitFamilyId)
                {
                    var sourceList = new List<IParameterValue>();

                    for (var i = 0; i < rawValue.Count; i++)
                    {
                        sourceList.Add(rawValue[i]);
                    }

                    // Raw values are compared as doubles, so values less than 1 apart keep
                    // their relative order.
                    sourceList.Sort((IParameterValue x, IParameterValue y) => { return ((double)x.RawValueAs<object>()).CompareTo((double)y.RawValueAs<object>()); });

                    // The loop runs over the incoming entry count, so the array needs at least
                    // that many elements, and each must be a DateTimeParameter or the cast throws
                    // InvalidCastException.
                    for (int i = 0; i < sourceList.Count; i++)
                    {
                        ((DateTimeParameter)_arrayItems[i]).SetValue(sourceList[i], parameterFactory, applyDecimalPrecision);
                    }
                }
                else
                {
                    // Other arrays are filled position by position with no reordering.
                    for (var i = 0; i < rawValue.Count; i++)
                    {
                        ((Parameter)_arrayItems[i]).SetValue(rawValue[i], parameterFactory, applyDecimalPrecision);
                    }
                }
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidParameterType);
            }
        }

        /// <summary>
        /// The check uses exact Type equality on the compile-time type argument T, so after
        /// AddElement&lt;int&gt; a later AddElement&lt;long&gt;, or a subtype or base type, raises
        /// InvalidArgument.
        /// </summary>
        public void AddElement<T>(T element)
        {
            if (_arrayItems.Count == 0)
            {
                _elementType = typeof(T);
            }

            if (_elementType.Equals(typeof(T)))
            {
                _arrayItems.Add(element);
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidArgument);
            }
        }

        /// <summary>
        /// Tags the array as double but neither checks nor converts the element, so any object is
        /// stored while the array's type is double; after an AddElement&lt;int&gt; this raises
        /// InvalidArgument.
        /// </summary>
        public void AddPrimitiveTypeElement(object element)
        {
            if (_arrayItems.Count == 0)
            {
                _elementType = typeof(double);
            }

            if (_elementType.Equals(typeof(double)))
            {
                _arrayItems.Add(element);
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidArgument);
            }
        }

        /// <summary>
        /// Casts the internal list itself, so T must be a type List&lt;object&gt; converts to by
        /// reference, such as IList&lt;object&gt;, or the cast throws; changes made through the
        /// result change this array.
        /// </summary>
        public override T RawValueAs<T>()
        {
            return (T)(object)_arrayItems;
        }

        public override string DisplayValue
        {
            get
            {
                return string.Empty;
            }
        }

        public override string MaxRawValueForTemplate
        {
            get
            {
                return Definition.MaxRawValueString;
            }
        }

        public override string MinRawValueForTemplate
        {
            get
            {
                return Definition.MinRawValueString;
            }
        }

        /// <summary>
        /// Counts elements added, not values set; Count returns the same number.
        /// </summary>
        public int Dimension
        {
            get
            {
                return _arrayItems.Count;
            }
        }

        public Type ElementType
        {
            get
            {
                return _elementType;
            }

            internal set
            {
                _elementType = value;
            }
        }

        public int Count
        {
            get
            {
                return Dimension;
            }
        }

        /// <summary>
        /// An index equal to the element count, for example 3 on a three-element array, raises
        /// IndexOutOfRange; ItemAs and ItemDisplayValue apply the same check.
        /// </summary>
        public object Item(int index)
        {
            if (index < _arrayItems.Count)
            {
                var item = ArrayElement(index);
                return item;
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.IndexOutOfRange);
            }
        }

        /// <summary>
        /// Overloaded method to return the formatted value of the item located at index location in the array
        /// </summary>
        /// <typeparam name="T">The type of desired value</typeparam>
        /// <param name="index">index of ELEMENT</param>
        /// <returns>the value of type T</returns>
        public T ItemAs<T>(int index)
        {
            if (index < _arrayItems.Count)
            {
                var item = ArrayElement(index);
                // A direct cast with no conversion, so T must match the stored element's type.
                return (T)item;
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.IndexOutOfRange);
            }
        }

        public string ItemDisplayValue(int index)
        {
            if (index < _arrayItems.Count)
            {
                var item = ArrayElement(index);
                // The text is the element's ToString result.
                return item.ToString();
            }
            else
            {
                throw new ECMServicesException(ECMServicesErrorCodes.IndexOutOfRange);
            }
        }
    }
}
