using C1.Win.C1FlexGrid;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.FuelLevelOverrideTest;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    [Guid("ADA9BFEC-6718-45DB-A8FF-91E2DBDA786F")]
    [ProgId("Torlalor.FuelLevelOverrideTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [DesignerCategory("Form")]
    public sealed partial class TestView : ECMTestPage, IHelpInformation, ECMTESTAPILib.IECMTestPageOperation2, ECMTESTAPILib.IECMTestPageOperation, ITestView
    {
        #region Constructor

        public TestView()
        {
            InitializeComponent();
            // The page made no presenter, so nothing listened to its events.
            presenter = new FuelLevelOverrideTestPresenter(this);
        }

        #endregion

        #region ECMAPIPage

        /// <summary>
        /// Reports true when nobody subscribes to CanExitRequested. With several subscribers, only
        /// the last delegate's return value counts.
        /// </summary>
        void ECMTESTAPILib.IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = true;

            if (canExitRequested != null)
            {
                vbCanExit = canExitRequested();
            }
        }

        bool ECMTESTAPILib.IECMTestPageOperation2.IsTestActive()
        {
            // It always reported the page as active, whatever TestActiveRequested subscribers said,
            // so the host could never leave a stopped page.
            return isTestActiveRequested != null && isTestActiveRequested();
        }

        /// <summary>
        /// Host start and stop are passed to OnStartTest and OnStopTest subscribers, through either
        /// operation interface.
        /// </summary>
        void ECMTESTAPILib.IECMTestPageOperation2.StartTest()
        {
            if (onStartTestRequested != null)
            {
                onStartTestRequested();
            }
        }

        void ECMTESTAPILib.IECMTestPageOperation2.StopTest()
        {
            if (onStopTestRequested != null)
            {
                onStopTestRequested();
            }
        }

        #endregion

        #region Help 

        Guid IHelpInformation.GUID
        {
            get { return new Guid(); }
        }

        #endregion

        #region EventsMethodOverride

        protected override void SetHelper(object pUnkHelper)
        {
            base.SetHelper(pUnkHelper);
            // The helper (the test's model) never reached the presenter.
            setModelRequested?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void DisplayHelp()
        {
#if FUEL_LEVEL_HELP_LEFT_OUT
            // The help provider with topics is in no part: the page shows no help (see README).
            HelpProvider.DisplayHelpTopic("ADA9BFEC-6718-45DB-A8FF-91E2DBDA786F_FuelLevelOverride");
#endif
        }

        /// <summary>
        /// Initialize subscribers get the registry key path, the error display and this page before
        /// the load event is raised. That way they are set up before load handling runs.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            if (initializeRequested != null)
            {
                initializeRequested(regKeyPath, errorDisplay, this);
            }

            LoadTestPage();
        }

        private void LoadTestPage()
        {
            if (loadRequested != null)
            {
                loadRequested();
            }
        }

        private void UnloadTestPage()
        {
            if (unloadRequested != null)
            {
                unloadRequested();
            }
        }

        protected override void StartTest()
        {
            ((ECMTESTAPILib.IECMTestPageOperation2)this).StartTest();
        }

        protected override void StopTest()
        {
            ((ECMTESTAPILib.IECMTestPageOperation2)this).StopTest();
        }

        /// <summary>
        /// Unload subscribers run before Dispose so they can still reach the page's controls. After
        /// this call the page must not be used.
        /// </summary>
        protected override void UnLoad()
        {
            UnloadTestPage();

            Dispose();
        }

        #endregion
    }
}
