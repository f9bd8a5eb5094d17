using Torlalor.INSITE.CNL.Help;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    /// <summary>
    /// The help provider as the page calls it: it shows the page's help topic.
    /// </summary>
    public interface IContextSensitiveHelpProvider : Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider
    {
        void ShowTopic(IHelpInformation page);
    }
}
