using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Provides the collection of all the kernel managed printable features that are 
    /// supported (in addition to the Standard tests supported for the ECU in question) 
    /// while printing the XML output.
    /// </summary>
    [ComVisible(true)]
    [Guid("735409A6-18CD-4520-9B8C-97F3F9871368")]
    public interface IPrintableFeatureInformations : IList<IPrintableFeatureInformation>
    {
        /// <summary>
        /// Hides the inherited Count. The value is the number of IPrintableFeatureInformation
        /// items.
        /// </summary>
        new int Count { get; }
        /// <param name="index">Index of the feature to retrieve from collection.</param>
        /// <returns>The IPrintableFeatureInformation object at the specified index.</returns>
        new IPrintableFeatureInformation this[int index] { get; }
    }
}
