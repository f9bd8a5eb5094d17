using System;

namespace Torlalor.JALNOTEC.CNL.Help
{
    /// <summary>
    /// Implemented by a JALNOTEC add-in's page so the help provider can find the page's help topic.
    /// A type of its own: the pages implement GUID explicitly under this name.
    /// </summary>
    public interface IHelpInformation
    {
        /// <summary>
        /// The id of the page's help topic.
        /// </summary>
        Guid GUID { get; }
    }
}
