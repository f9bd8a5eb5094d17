using System;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;

using Torlalor.INSITE.VGTHysteresisTest.Helper;

namespace Torlalor.INSITE.VGTHysteresisTest
{
    /// <summary>
    /// The test page members the page was written against that its base (ECMTestPage) does not
    /// hold: the helper's interfaces SetHelper keeps, the page controls (the helper, which hands
    /// out its services), the UI-thread call, the exit request, and the help topic.
    /// </summary>
    partial class VGTHysteresisTestPage
    {
        private Object m_pIUnknownHelper;
        private ILocalizedStringProvider m_pILocalizedStringProvider;
        private IErrorDisplay m_pIErrorMessageHelper;
        private IRadarBus m_pIRadarBusHelper;
        private IComponentInformation m_pIComponentInformation;
        private IDataRecorder m_pIDataRecorder;
        private IEcmInformation m_pIEcmInformation;
        private IEventPublisher m_pIEventPublisher;
        private IMessageLogger m_pIMessageLogger;
        private IProtocolSpecificInformation m_pIProtocolSpecificInformation;
        private IErrorManager m_pIErrorManager;
        private IMonitorManager m_pIMonitorManager;
        private int _helpTopicId;

        /// <summary>
        /// The page's controls: the helper the host gave, which hands out its services.
        /// </summary>
        private VGTHysteresisTestModel _pageControls
        {
            get { return (VGTHysteresisTestModel)m_pIUnknownHelper; }
        }

        /// <summary>
        /// Runs the action on the page's thread: at once there, else queued to it (not once the
        /// page is gone).
        /// </summary>
        private void InvokeIfNecessary(Action action)
        {
            if (!InvokeRequired)
            {
                action();
            }
            else if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }

        /// <summary>
        /// The page is exiting: a test still running is stopped on the ECM.
        /// </summary>
        private void OnSystemRequestExit()
        {
            if (_testStatus == TestState.TEST_STATE_RUNNING)
            {
                StopTest();
            }
        }

        /// <summary>
        /// The page's data changed: it is drawn again.
        /// </summary>
        private void DataInvalidated()
        {
            Invalidate(true);
        }

        Guid Torlalor.INSITE.CNL.Help.IHelpInformation.GUID
        {
            get { return ((IHelpInformation)this).GUID; }
        }

        void IHelpInformation.SetTopicID(int topicId)
        {
            _helpTopicId = topicId;
        }

        void IHelpInformation.DisplayContextHelp()
        {
            m_pIHelpHelper.ShowHelp(this);
        }
    }
}
