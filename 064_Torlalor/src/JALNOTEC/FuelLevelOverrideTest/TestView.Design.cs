/*
 * Holds the delegates behind the view's events and the methods the presenter calls to fill the
 * page. Each event accessor only adds to or removes from a private delegate field, which the class
 * invokes directly when the host calls in. The display methods write captions, monitor grid cells
 * and status text. The grid uses column 0 for names, column 1 for values and column 2 for units,
 * with row 0 as the header row.
 */
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using System;
using System.Windows.Forms;
using Torlalor.INSITE.FuelLevelOverrideTest;

namespace Torlalor.JALNOTEC.FuelLevelOverrideTest
{
    public partial class TestView : ECMTestPage, IHelpInformation, ITestView
    {
        #region Fields

        /// <summary>
        /// Created in the constructor with this view, and used by the input and Apply handlers.
        /// </summary>
        private ITestPresenter presenter;
        // A field that hid the error display the host gives and was never set: the host's is handed on.
        private new IErrorDisplay errorDisplay => base.errorDisplay as IErrorDisplay ?? (base.errorDisplay == null ? null : new HostErrorDisplay(base.errorDisplay));
        private IContextSensitiveHelpProvider helpProvider;
        /// <summary>
        /// Because handlers are combined with +=, every subscriber runs when this is invoked.
        /// </summary>
        private Func<bool> canExitRequested;
        private Func<bool> isTestActiveRequested;
        private Action onStartTestRequested;
        private Action onStopTestRequested;
        private Action loadRequested;
        private Action unloadRequested;
        private Action<ITestModel> setModelRequested;
        private Action<string, IErrorDisplay, object> initializeRequested;
        private ILocalizedStringProvider localizedStringProvider;
        private IEventPublisher eventPublisher;

        #endregion

        #region Event

        /// <summary>
        /// Custom accessors keep handlers in private fields, so the class can test them for null
        /// and invoke them itself.
        /// </summary>
        public event Func<bool> CanExitRequested
        {
            add
            {
                canExitRequested += value;
            }

            remove
            {
                canExitRequested -= value;
            }
        }

        public event Func<bool> TestActiveRequested
        {
            add
            {
                isTestActiveRequested += value;
            }

            remove
            {
                isTestActiveRequested -= value;
            }
        }

        public event Action OnStartTest
        {
            add
            {
                onStartTestRequested += value;
            }
            remove
            {
                onStartTestRequested -= value;
            }
        }

        public event Action OnStopTest
        {
            add
            {
                onStopTestRequested += value;
            }

            remove
            {
                onStopTestRequested -= value;
            }
        }

        public event Action LoadUIPage
        {
            add
            {
                loadRequested += value;
            }

            remove
            {
                loadRequested -= value;
            }
        }

        public event Action UnloadUIPage
        {
            add
            {
                unloadRequested += value;
            }

            remove
            {
                unloadRequested -= value;
            }
        }

        public event Action<ITestModel> SetModel
        {
            add
            {
                setModelRequested += value;
            }

            remove
            {
                setModelRequested -= value;
            }
        }

        public event Action<string, IErrorDisplay, object> Initialize
        {
            add
            {
                initializeRequested += value;
            }

            remove
            {
                initializeRequested -= value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the localized captions onto the Apply button and the group boxes.
        /// </summary>
        public void InitializeUI(string applyButtonHeader, string inputsHeader, string statusHeader, string monitorsHeader, string fuelLevelOverrideHeader)
        {
            applyButton.Text = applyButtonHeader;
            inputGroupBox.Text = inputsHeader;
            statusGroupBox.Text = statusHeader;
            fuelLevelOverrideGroupBox.Text = fuelLevelOverrideHeader;
        }

        /// <summary>
        /// Fills only the name and unit columns of a row, leaving column 1 for
        /// UpdateMonitorGridParameterValue.
        /// </summary>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.grid.SetData(row, 0, displayName);
            this.grid.SetData(row, 2, unit);
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // Writes only column 1, so the name and unit set by PopulateMonitorGrid stay as they
            // are.
            this.grid.SetData(row, 1, value);
        }

        public void SetTitle(string title)
        {
            PageTitle = title;
        }

        public void SetSubtitle(string subTitle)
        {
            PageSubtitle = subTitle;
        }

        /// <summary>
        /// Updates the status area text box with the result of action(s)
        /// </summary>
        /// <param name="status"> status values</param>
        public void UpdateStatusArea(string status)
        {
            // A newline goes before each status, so the first entry in an empty box starts on the
            // second line.
            this.statusTxtBox.Text += "\n" + status;
            // Moving the caret to the end before ScrollToCaret keeps the newest status in view.
            this.statusTxtBox.SelectionStart = this.statusTxtBox.Text.Length;
            this.statusTxtBox.ScrollToCaret();
        }

        public void UpdateApplyButtonState(bool isEnable)
        {
            this.applyButton.Enabled = isEnable;
        }

        /// <summary>
        /// Sets the number of rows of Monitor Grid.
        /// </summary>
        /// <param name="rowCount"> Total number of rows in Monitor Grid</param>
        public void SetMonitorGridRowCount(int rowCount)
        {
            // For example, rowCount 5 blanks all three cells of row 5 and then removes the grid
            // item at index 6.
            this.grid.SetData(rowCount, 0, String.Empty);
            this.grid.SetData(rowCount, 1, String.Empty);
            this.grid.SetData(rowCount, 2, String.Empty);

            // Removes the single row just after the blanked one.
            grid.RemoveItem(rowCount + 1);
        }

        public void WriteGridHeader(string parameter, string value, string unit)
        {
            // Row 0 is the header row, and data rows written by PopulateMonitorGrid are meant to
            // start below it.
            this.grid.SetData(0, 0, parameter);
            this.grid.SetData(0, 1, value);
            this.grid.SetData(0, 2, unit);
        }
        
        #endregion
    }
}
