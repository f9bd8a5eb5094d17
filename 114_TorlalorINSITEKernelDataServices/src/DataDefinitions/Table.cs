/*
 * Gives read access to a two-dimensional grid of raw values addressed by x and y index. It also
 * exposes the ids of the x and y axis parameters and each axis's element count. Each accessor
 * checks the indexes against the stored counts, then reads the cell and returns either its value
 * converted to T or its display text.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    internal class Table : Parameter, ITable, IParameter
    {
        private IParameterValue[,] _rawItems;
        private short _xParameterId;
        private short _yParameterId;
        private int _xElementCount;
        private int _yElementCount;

        public int XElementCount
        {
            get
            {
                return _xElementCount;
            }
        }

        public int YElementCount
        {
            get
            {
                return _yElementCount;
            }
        }

        public int XParameterId
        {
            get
            {
                return _xParameterId;
            }

            set
            {
                // The id is stored as a short, so values outside -32768 to 32767 wrap; 40000 reads
                // back as -25536. YParameterId does the same.
                _xParameterId = (short)value;
            }
        }

        public int YParameterId
        {
            get
            {
                return _yParameterId;
            }

            set
            {
                _yParameterId = (short)value;
            }
        }

        /// <summary>
        /// Returns actual value of the item located at xIndex and yIndex
        /// </summary>
        /// <typeparam name="T">The type of raw value. Must be a primitive type.</typeparam>
        /// <param name="xIndex">index in x array</param>
        /// <param name="yIndex">index in y array</param>
        public T ItemAs<T>(int xIndex, int yIndex)
        {
            // Only upper bounds are checked against the counts; an x index of 4 on a table four
            // wide raises IndexOutOfRange, and ItemDisplayValue applies the same check.
            if ((xIndex >= _xElementCount) || (yIndex >= _yElementCount))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.IndexOutOfRange);
            }

            var param = _rawItems[xIndex, yIndex];

            // Conversion to T is left to the cell's ValueAs<T>, so a null cell throws
            // NullReferenceException here.
            return param.ValueAs<T>();
        }

        public string ItemDisplayValue(int xIndex, int yIndex)
        {
            if ((xIndex >= _xElementCount) || (yIndex >= _yElementCount))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.IndexOutOfRange);
            }

            var param = _rawItems[xIndex, yIndex];

            return param.DisplayValue;
        }
    }
}
