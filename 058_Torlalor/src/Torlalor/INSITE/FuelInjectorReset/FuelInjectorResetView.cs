using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The fuel injector reset's page: when the ECM supports the reset it shows the number of
    /// injectors the ECM gives and a button an injector; Reset resets the selected injectors on
    /// the ECM on the logic's worker thread, and the status area follows the reset's steps, ending
    /// with the key-off message when the reset is complete.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.FuelInjectorResetView.1")]
    [Guid("B007DDA4-5D4B-43A1-A303-92EB2A335C78")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FuelInjectorResetView : ECMPropertyPage
    {
        private const int InjectorButtonWidth = 100;
        private const int InjectorButtonHeight = 40;

        private FuelInjectorResetLogic logic;

        private bool resetFailed;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FuelInjectorResetView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The helper is the reset logic; the page follows the reset's steps.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            logic = GetDocument<FuelInjectorResetLogic>(pUnkHelper);
            ((IFuelInjectorResetEvents)logic).FeatureStatusUpdated += Logic_FeatureStatusUpdated;
        }

        /// <summary>
        /// Sets the page's texts, asks the ECM whether it supports the reset and, when it does,
        /// shows its number of injectors with a button for each.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            Text = ResourceHelpInfor.ResourceManager.GetString(ResourceHelpInfor.FuelInjectorResetName, ResourceHelpInfor.Culture);
            lblInstructions.Text = GetText("Instructions");
            gbxInjectors.Text = GetText("Injectors");
            btnReset.Text = GetText("Reset");
            gbxStatus.Text = GetText("Status");

            FeatureSupportedStatus supported;
            try
            {
                supported = ((IFuelInjectorResetHelper)logic).IsFeatureSupported();
            }
            catch (Exception ex)
            {
                supported = FeatureSupportedStatus.False;
                supported.StatusCode = FuelInjectorResetConstants.InvalidApplicationState;
                rtbStatus.Text = ex.Message;
            }
            if (!supported.IsSupported)
            {
                AddStatus(GetText(supported.StatusCode == FuelInjectorResetConstants.InvalidApplicationState ? "NotChecked" : "NotSupported"));
                return;
            }

            int injectors = logic.ReadInjectorCount();
            lblInjectorCount.Text = string.Format(CultureInfo.CurrentCulture, GetText("InjectorCount"), injectors);
            for (int i = 0; i < injectors; i++)
            {
                pnlInjectors.Controls.Add(new CheckBox
                {
                    Appearance = Appearance.Button,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Text = string.Format(CultureInfo.CurrentCulture, GetText("Injector"), i + 1),
                    Tag = i + 1,
                    Size = new Size(InjectorButtonWidth, InjectorButtonHeight),
                    Location = new Point(
                        FuelInjectorResetConstants.StartLocation + i / FuelInjectorResetConstants.MaxInjectorsPerColumn * (InjectorButtonWidth + FuelInjectorResetConstants.StartLocation),
                        FuelInjectorResetConstants.StartLocation + i % FuelInjectorResetConstants.MaxInjectorsPerColumn * FuelInjectorResetConstants.ButtonSpacing)
                });
            }
            btnReset.Enabled = true;
        }

        protected override void UnLoad()
        {
            if (logic != null)
            {
                ((IFuelInjectorResetEvents)logic).FeatureStatusUpdated -= Logic_FeatureStatusUpdated;
                logic = null;
            }
        }

        /// <summary>
        /// Starts the reset of the selected injectors, in injector order.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            List<int> selected = pnlInjectors.Controls.OfType<CheckBox>().Where(injector => injector.Checked).Select(injector => (int)injector.Tag).OrderBy(number => number).ToList();
            Thread reset = ((IFuelInjectorResetHelper)logic).ResetInjectors(selected);
            if (reset == null)
            {
                rtbStatus.Text = GetText("ResetNotStarted");
                return;
            }
            resetFailed = false;
            btnReset.Enabled = false;
            reset.IsBackground = true;
            reset.Start();
        }

        /// <summary>
        /// A step of the reset, raised on the worker thread: shown on the page's thread.
        /// </summary>
        private void Logic_FeatureStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new Action(() => ShowStep(e.Status, e.InjectorNumber)));
            }
        }

        /// <summary>
        /// Started opens the status; an injector is listed as it is reset; Completed with a code
        /// other than -1 and 0 is a failure (the code is the ECM's error); the final Completed (-1)
        /// ends the reset, with the key-off message when nothing failed; Completed with 0 (raised
        /// alone) means no injector was selected.
        /// </summary>
        private void ShowStep(InjectorResetStatus status, int injectorNumber)
        {
            switch (status)
            {
                case InjectorResetStatus.Started:
                    rtbStatus.Text = string.Empty;
                    AddStatus(GetText("ResetStarted"));
                    break;
                case InjectorResetStatus.CurrentInjectorFiring:
                    AddStatus(string.Format(CultureInfo.CurrentCulture, GetText("ResettingInjector"), injectorNumber));
                    break;
                case InjectorResetStatus.Completed:
                    if (injectorNumber == 0)
                    {
                        rtbStatus.Text = GetText("NothingSelected");
                        btnReset.Enabled = true;
                    }
                    else if (injectorNumber != -1)
                    {
                        resetFailed = true;
                        AddStatus(string.Format(CultureInfo.CurrentCulture, GetText("ResetFailed"), injectorNumber));
                    }
                    else
                    {
                        btnReset.Enabled = true;
                        if (!resetFailed)
                        {
                            AddStatus(GetText("ResetComplete"));
                            logic?.ShowKeyOffMessage();
                        }
                    }
                    break;
            }
        }

        private void AddStatus(string text)
        {
            rtbStatus.AppendText((rtbStatus.TextLength > 0 ? Environment.NewLine : string.Empty) + text);
        }

        private static string GetText(string name)
        {
            return ResourceHelpInfor.ResourceManager.GetString(name, ResourceHelpInfor.Culture);
        }
    }
}
