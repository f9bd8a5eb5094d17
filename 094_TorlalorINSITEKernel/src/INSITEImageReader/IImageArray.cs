using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    /// <summary>An array (or 2-D table) as an image holds it.</summary>
    public interface IImageArray
    {
        int Id { get; }

        int Dimension { get; }

        int GetElementCount(int dimension, int IndexNum);

        /// <summary>The parameters at one cell; column is zero for a one-dimensional array.</summary>
        IList<IImageParameter> this[int dim, int row, int column = 0] { get; }
    }
}
