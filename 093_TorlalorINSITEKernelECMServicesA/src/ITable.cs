namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Provides the functionality for an object that represents a matrix with a y axix, a x axis, and a z axis parameter sets.</summary>
    public interface ITable : IParameter
    {
        /// <summary>
        /// Get the number of elements in X axis
        /// </summary>
        int XElementCount { get; }

        /// <summary>
        /// Get the number of elements in Y axis
        /// </summary>
        int YElementCount { get; }        

        /// <summary>
        /// Get or set the value of parameter for X axis
        /// </summary>
        int XParameterId { get; set; }

        /// <summary>
        /// Get or set the value of parameter for Y axis
        /// </summary>
        int YParameterId { get; set; }

        /// <summary>
        /// Get the elements with raw value.
        /// </summary>
        /// <param name="xIndex">Specifies the x axix index to retrieve from collection.</param>
        /// <param name="yIndex">Specifies the y axix index to retrieve from collection.</param>
        T ItemAs<T>(int xIndex, int yIndex);

        /// <summary>
        /// Get the elements with display value.
        /// </summary>
        /// <param name="xIndex">Specifies the x axix index to retrieve from collection.</param>
        /// <param name="yIndex">Specifies the y axix index to retrieve from collection.</param>
        string ItemDisplayValue(int xIndex, int yIndex);       
    }
}
