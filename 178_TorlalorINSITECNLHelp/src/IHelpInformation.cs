using System;

namespace Torlalor.INSITE.CNL.Help
{
    /// <summary>
    /// Implemented by an add-in's page so the help provider can find the page's help topic.
    /// </summary>
    public interface IHelpInformation
    {
        /// <summary>
        /// The id of the page's help topic.
        /// </summary>
        Guid GUID { get; }
    }
}
