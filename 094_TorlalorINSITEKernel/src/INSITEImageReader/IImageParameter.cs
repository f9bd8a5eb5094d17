using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    /// <summary>A parameter as an image holds it.</summary>
    public interface IImageParameter
    {
        /// <summary>The parameter id (PID/MID/SID) as the image writes it.</summary>
        string Id { get; }

        bool IsReadable { get; }

        int Status { get; }

        /// <summary>The value as the image holds it.</summary>
        string Value { get; }

        IList<IImageParameterDependency> GetDependencies();
    }
}
