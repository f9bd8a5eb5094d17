/*
 * Exposes a COM-visible list of special feature information items; Count and a get-only indexer
 * shadow the inherited IList members.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Provides the collection of SpecialFeatureInformation objects.</summary>
    [ComVisible(true)]
    [Guid("417DA8A2-296F-4EEA-9184-E46D47348B22")]
    public interface ISpecialFeatureInformations : IList<ISpecialFeatureInformation>
    {
        int Count { get; }

        ISpecialFeatureInformation this[int index] { get; }
    }
}
