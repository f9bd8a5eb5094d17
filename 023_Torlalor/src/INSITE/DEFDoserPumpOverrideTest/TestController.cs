using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Implementation of the ITestController interface.
    /// </summary>
    public class TestController : ITestController
    {
        /// <summary>
        /// Every field below is declared but never assigned or read in the shown methods, apart
        /// from testView and stringLocalizer in the constructor.
        /// </summary>
        private ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringLocalizer;
        private object containerKernel;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplay;
        private List<int> tisIdList;
        private Dictionary<int, TestParameterDisplayInfo> parameterDictionary;

        #region Start Methods
        #region COM Constructor

        /// <summary>
        /// The parameterless constructor passes a null view, so the parameter list and string
        /// localizer are never set up on this path.
        /// </summary>
        public TestController()
            : this(null)
        {
        }

        #endregion
        #region Non-COM Constructor

        public TestController(ITestView testView)
        {
            this.testView = testView;

            // A null view skips both assignments, and stringLocalizer then stays null.
            if (this.testView != null)
            {
                // The view's parameter interface is handed to TestParameterList here, before any
                // other member can use it.
                TestParameterList.SetComInterface(this.testView.CNLParameters);
                this.stringLocalizer = this.testView.CNLStringLocalizer;
            }

            
        }
        #endregion

        #region IsTestSupported Method

        /// <summary>
        /// Both IsTestSupported and IsStoppable return true unconditionally, so every test is
        /// treated as supported and stoppable.
        /// </summary>
        private bool IsTestSupported()
        {
            return true;
        }

        #endregion

        #region SetModel Method

        public void SetModel(ITestModel testModel)
        {
        }

        #endregion

        #region GetSupportedTisDisplayName

        public string GetSupportedTisDisplayName(string tisID)
        {
            // The tisID argument is ignored and callers always get null, never a display name.
            return null;
        }

        #endregion

        #region LoadUIPage method

        public void LoadUIPage()
        {
        }

        #endregion

        #region Init Method

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
        }
        #endregion

        #region IsStoppable Method
        private bool IsStoppable()
        {
            return true;
        }
        #endregion

        #region StartTest Method
        public void StartTest()
        {
        }
        #endregion

        #region CheckTisIdForSelectedTest Method

#pragma warning disable CA1822 // Mark members as static
        public void CheckTisIdForSelectedTest()
        {
        }
#pragma warning restore CA1822 // Mark members as static
      #endregion
      
      #region StopTest Method

      public void StopTest()
      {
      }
      #endregion

      #region Unload Method

      public void Unload()
      {
      }
      #endregion
      #endregion

        #region DisplayStoppedState Method
      
        public void DisplayStoppedState(bool buttonState)
        {
        }
        #endregion

        #region EventHandler

        private void ErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
        }
        #endregion

        private void RunOperationStatusChanged(object o, RunOperationEventArgs s)
        {
        }
        #region TestStatusUpdated

        private void TestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
        }
        #endregion

        #region MonitorDataUpdate
        private void MonitorDataUpdated(object o, MonitorUpdatedEventArgs s)
        {
        }
        #endregion

        #region CellChange
        private void CellChange(object o, EventArgs s)
        {
        }
        #endregion
        #region UpDateDictionaryValue
        private void UpDateDictionaryValue(Dictionary<int, TestParameterDisplayInfo> testParameterDictionary)
        {
        }
        #endregion

        #region CreateDataRowDictionary
        private void CreateDataRowsDictionary()
        {
        }
        #endregion

        #region SplitLedAndDosingIndex
       
        /// <summary>
        /// Split the index into a pair of integer values for Leg and Dosing index
        /// </summary>
        /// <param name="dosingValue">The value containing the indexes to be split</param>
        /// <param name="legIndexInt">The leg index value</param>
        /// <param name="doserIndexInt">The dosing index value</param>
        private void SplitLedAndDosingIndex(string dosingValue, out int legIndexInt, out int doserIndexInt)
        {
            // Expects text of the form "leg.doser", e.g. "2.1" gives leg 2 and doser 1; any parts
            // after the second dot are ignored.
            string[] dosingIDString = dosingValue.Split('.');

            // TryParse sets legIndexInt to 0 when the text is not a whole number, so the out value
            // is always assigned.
            bool xres = int.TryParse(dosingIDString[0], out legIndexInt);
#pragma warning disable MA0011
            TestUtility.Investigate(xres == true);
#pragma warning restore MA0011

            // Input with no dot, such as "2", has no second element, so this index throws
            // IndexOutOfRangeException before the doser index is read.
            xres = int.TryParse(dosingIDString[1], out doserIndexInt);
#pragma warning disable MA0011
            // A failed parse is reported through TestUtility.Investigate, but the method still
            // returns, with the doser index set to 0.
            TestUtility.Investigate(xres == true);
#pragma warning restore MA0011
        }
        #endregion
    }
}
