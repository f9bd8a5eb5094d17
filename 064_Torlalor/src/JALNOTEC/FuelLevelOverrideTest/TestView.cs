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
            // Always reports the page as active, whatever TestActiveRequested subscribers would
            // say.
            return true;
        }

        /// <summary>
        /// Host start and stop are passed to OnStartTest and OnStopTest subscribers. The protected
        /// StartTest and StopTest overrides below do nothing.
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
        }

        protected override void DisplayHelp()
        {
            HelpProvider.DisplayHelpTopic("ADA9BFEC-6718-45DB-A8FF-91E2DBDA786F_FuelLevelOverride");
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
        }

        protected override void StopTest()
        {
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
