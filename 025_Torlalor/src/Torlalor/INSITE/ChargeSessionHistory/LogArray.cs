/*
 * A one-dimensional array of ECM parameter values that serves the kernel's IArray interface. The
 * values are copied into a list with the read's status, and Column splits a record log into its
 * columns.
 */
namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

    /// <summary>
    /// An array as the kernel's reader gives it (the data service of a GTIS 4.5 connection reads
    /// none): its elements' values in the ECM's order, with the read's status.
    /// </summary>
    internal sealed class LogArray : IArray {
        private readonly List<IParameterValue> elements;

        public LogArray(int id, IEnumerable<IParameterValue> elements, ECMServicesErrorCodes readStatus) {
            Id = id;
            // Copying runs a lazy filter, such as the one Column passes, once here.
            this.elements = new List<IParameterValue>(elements);
            LastReadStatus = readStatus;
        }

        public int Id { get; private set; }

        public ECMServicesErrorCodes LastReadStatus { get; private set; }

        public int Count { get { return elements.Count; } }

        public int Dimension { get { return 1; } }

        public Type ElementType { get { return typeof(string); } }

        /// <summary>
        /// Both ItemAs and Item go by the element at the index in the copied list.
        /// </summary>
        public T ItemAs<T>(int index) { return elements[index].ValueAs<T>(); }

        public object Item(int index) { return elements[index].Value; }

        public string ItemDisplayValue(int index) { return elements[index].Value; }

        /// <summary>
        /// The elements from the one at start, one every step: a column of a log of records.
        /// </summary>
        public LogArray Column(int id, int start, int step) {
            // Indices count from 0. With start 1 and step 3 over 8 elements, indices 1, 4 and 7
            // are kept, because index minus start is 0, 3 and 6. A step of 0 throws
            // DivideByZeroException here, on the first index at or past start.
            return new LogArray(id, elements.Where((element, index) => index >= start && (index - start) % step == 0), LastReadStatus);
        }

        public string Name { get { return Convert.ToString(Id); } }

        /// <summary>
        /// The values are joined with ", ", for example "3, 7, 12", and an empty array gives "".
        /// </summary>
        public string DisplayValue { get { return string.Join(", ", elements.Select(element => element.Value)); } }

        /// <summary>
        /// A new list is built on each call, so RawValueAs&lt;T&gt; works only for a T that this
        /// list is.
        /// </summary>
        public object RawValue { get { return elements.Select(element => element.Value).ToList(); } }

        public T RawValueAs<T>() { return (T)RawValue; }

        public int UnitId { get { return 0; } }

        public ECMServicesErrorCodes LastWriteStatus { get { return ECMServicesErrorCodes.NoError; } }

        public string MaxDisplayValue { get { return string.Empty; } }

        public string MinDisplayValue { get { return string.Empty; } }

        public string MaxRawValueForLimit { get { return string.Empty; } }

        public string MinRawValueForLimit { get { return string.Empty; } }

        public int MaxLimitParameterID { get { return 0; } }

        public int MinLimitParameterID { get { return 0; } }

        public int UnitsFamilyId { get { return 0; } }

        public IParameterValue ParameterValue { get { return null; } }

        public string Description { get { return string.Empty; } }

        public int LastSourceAddress { get { return 0; } }
    }
}
