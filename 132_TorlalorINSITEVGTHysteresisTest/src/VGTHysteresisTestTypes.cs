using System;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.VGTHysteresisTest
{
    /// <summary>
    /// Whether the page's test runs.
    /// </summary>
    public enum TestState
    {
        TEST_STATE_STOPPED,
        TEST_STATE_RUNNING
    }

    /// <summary>
    /// An ECM event the page is told of through the event publisher (its id, e.g. EngineStopped).
    /// </summary>
    public class TestEventArgs : EventArgs
    {
        public EventIDs EventID { get; private set; }

        public TestEventArgs(EventIDs eventId)
        {
            EventID = eventId;
        }
    }

    /// <summary>
    /// The shell's helper interfaces the page takes from its helper (SetHelper); the page calls
    /// none of their members.
    /// </summary>
    public interface IRadarBus { }

    public interface IComponentInformation { }

    public interface IDataRecorder { }

    public interface IEcmInformation { }

    public interface IMessageLogger { }

    public interface IProtocolSpecificInformation { }

    public interface IErrorManager { }

    /// <summary>
    /// The help provider as the page uses it: the help topic it shows.
    /// </summary>
    public interface IContextSensitiveHelpProvider : Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider
    {
        int TopicId { get; }
    }

    /// <summary>
    /// The page's help information as the page uses it: the topic is set, then shown.
    /// </summary>
    public interface IHelpInformation : Torlalor.INSITE.CNL.Help.IHelpInformation
    {
        new Guid GUID { get; }

        void SetTopicID(int topicId);

        void DisplayContextHelp();
    }
}
