using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using VSPrinter8Lib;
using ConnectionType = Torlalor.JALNOTEC.Kernel.ECMServicesAPI.ConnectionType;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Joins the knock count reset's view and model: fills the page with the ECM's knock counts,
    /// knock derate and heavy knock derate counts, keeps the resets the ECM does not enable (and
    /// all of them on an image) off, follows the values while the page is open, runs the resets
    /// and shows their outcome and the model's errors, and prints the values.
    /// </summary>
    public class KnockCountResetPresenter : IKnockCountResetPresenter
    {
        private readonly IKnockCountResetView view;
        private IKnockCountResetModel model;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;
        private string registryKeyPath;

        private bool knockCountResetEnabled;
        private bool knockDerateResetEnabled;
        private bool heavyKnockDerateCountResetEnabled;

        /// <summary>
        /// The cylinders of each bank the page shows.
        /// </summary>
        private readonly long[] cylinders = new long[2];

        /// <summary>
        /// The bank whose HDK flag the model reports next (as its reset button's state).
        /// </summary>
        private int flagBank;

        /// <summary>
        /// Set by the model's events while a reset runs: which reset succeeded, and whether an
        /// error was reported.
        /// </summary>
        private ResetSuccessfulFor? resetSucceeded;
        private bool errorReported;

        /// <summary>
        /// The values the page shows (for the context menu's print): the knock count of a cylinder
        /// of a bank, the knock derate of a bank, a heavy knock derate count type of a bank.
        /// </summary>
        private readonly Dictionary<int, string>[] knockCounts = { new Dictionary<int, string>(), new Dictionary<int, string>() };
        private readonly string[] knockDerates = new string[2];
        private readonly string[,] heavyKnockDerateCounts = new string[2, 2];

        /// <summary>
        /// The presenter of the view: it follows the view's events from now on.
        /// </summary>
        public KnockCountResetPresenter(IKnockCountResetView view)
        {
            this.view = view;
            view.OnInit += Init;
            view.SetModel += SetModel;
            view.OnLoadUIPage += LoadUIPage;
            view.OnUnload += Unload;
            view.OnKnockCountReset += KnockCountReset;
            view.OnKnockDerateReset += KnockDerateReset;
            view.OnShowInstructionsDialog += ShowInstructionsDialog;
            view.OnContextMenuPrint += ContextMenuPrint;
            view.OnFeaturePrint += Print;
        }

        #region IKnockCountResetPresenter

        /// <summary>
        /// Keeps the registry key and the error display, and reads the feature's texts.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryKeyPath = regKeyPath;
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = LocalizedStringProvider.FromResourceManager(KnockCountResetConstants.ResourceBaseName, typeof(KnockCountResetPresenter).Assembly);
        }

        public void SetModel(IKnockCountResetModel featureModel)
        {
            if (featureModel == null)
            {
                ShowError(FeatureError.FailedToGetHelper);
                return;
            }
            model = featureModel;
            model.KnockCountMonitorUpdated += OnKnockCountMonitorUpdated;
            model.KnockDerateMonitorUpdated += OnKnockDerateMonitorUpdated;
            model.HeavyKnockDerateCountMonitorUpdated += OnHeavyKnockDerateCountMonitorUpdated;
            model.CounterParameterUpdated += OnCounterParameterUpdated;
            model.ButtonStateUpdated += OnButtonStateUpdated;
            model.ResetSuccess += OnResetSuccess;
            model.ErrorOccurred += OnErrorOccurred;
        }

        /// <summary>
        /// Fills the page with the values of the features the ECM has and enables the resets it
        /// enables (a bank's heavy knock derate count reset while its HDK flag is set); on an image
        /// no reset is enabled and nothing is followed. An ECM with none of the features gets a
        /// page with no values and no resets.
        /// </summary>
        public void LoadUIPage()
        {
            if (model == null)
            {
                return;
            }
            EnabledFeature feature = EnabledFeature.Unknown;
            EnabledFeature derate = EnabledFeature.Unknown;
            model.IsFeatureAvailable(ref feature, ref derate);
            bool counts = IsSupported(feature);
            bool derates = IsSupported(derate);
            if (!counts && !derates)
            {
                SetButtonStates(false, false, false);
                view.DisableContextMenu();
                view.SetStatus(GetText(feature == EnabledFeature.Unknown ? "FeatureUnknown" : "FeatureNotSupported"));
                return;
            }

            bool resetsAllowed = model.GetConnectionType() != ConnectionType.Image;
            knockCountResetEnabled = resetsAllowed && (feature == EnabledFeature.OnlyKnockCountResetEnabled || feature == EnabledFeature.KnockCountAndKnockHDCountEnable);
            heavyKnockDerateCountResetEnabled = resetsAllowed && (feature == EnabledFeature.OnlyHeavyKnockDerateCountResetEnabled || feature == EnabledFeature.KnockCountAndKnockHDCountEnable);
            knockDerateResetEnabled = resetsAllowed && derate == EnabledFeature.OnlyKnockDerateResetEnabled;

            if (counts)
            {
                model.GetApplicationCylinderCount(ref cylinders[KnockCountResetConstants.BankA], ref cylinders[KnockCountResetConstants.BankB]);
                view.SetApplicationCylinderCount(cylinders[KnockCountResetConstants.BankA], cylinders[KnockCountResetConstants.BankB]);
                for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                {
                    for (int cylinder = 1; cylinder <= cylinders[bank]; cylinder++)
                    {
                        string value = model.GetDisplayValue(KnockCountResetTokens.KnockCount(cylinder, bank));
                        knockCounts[bank][cylinder] = value;
                        view.SetKnockCountText(cylinder, bank, value);
                    }
                    SetHeavyKnockDerateCount(KnockCountResetConstants.PresentCount, bank, model.ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateCountPresent, bank));
                    SetHeavyKnockDerateCount(KnockCountResetConstants.PreviousCount, bank, model.ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateCountPrevious, bank));
                }
            }
            if (derates)
            {
                for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                {
                    knockDerates[bank] = model.GetDisplayValue(KnockCountResetTokens.KnockDerate(bank));
                    view.SetKnockDerateText(bank, knockDerates[bank]);
                }
            }
            SetButtonStates(knockCountResetEnabled, knockDerateResetEnabled, false);
            if (heavyKnockDerateCountResetEnabled)
            {
                ReportFlagState(KnockCountResetConstants.BankA);
                ReportFlagState(KnockCountResetConstants.BankB);
            }

            if (!resetsAllowed)
            {
                view.SetStatus(GetText("NotAvailableOnImage"));
                return;
            }
            view.SetStatus(GetText("Ready"));
            model.StartMonitoring();
        }

        /// <summary>
        /// Stops listening to the model and the view, and lets the view go.
        /// </summary>
        public void Unload()
        {
            if (model != null)
            {
                model.KnockCountMonitorUpdated -= OnKnockCountMonitorUpdated;
                model.KnockDerateMonitorUpdated -= OnKnockDerateMonitorUpdated;
                model.HeavyKnockDerateCountMonitorUpdated -= OnHeavyKnockDerateCountMonitorUpdated;
                model.CounterParameterUpdated -= OnCounterParameterUpdated;
                model.ButtonStateUpdated -= OnButtonStateUpdated;
                model.ResetSuccess -= OnResetSuccess;
                model.ErrorOccurred -= OnErrorOccurred;
            }
            view.OnInit -= Init;
            view.SetModel -= SetModel;
            view.OnLoadUIPage -= LoadUIPage;
            view.OnUnload -= Unload;
            view.OnKnockCountReset -= KnockCountReset;
            view.OnKnockDerateReset -= KnockDerateReset;
            view.OnShowInstructionsDialog -= ShowInstructionsDialog;
            view.OnContextMenuPrint -= ContextMenuPrint;
            view.OnFeaturePrint -= Print;
            view.UIUnload();
        }

        /// <summary>
        /// Prints the values the page shows, as a document named by the feature's title.
        /// </summary>
        public void ContextMenuPrint()
        {
            VSPrinter printer = new VSPrinter { DocName = GetText("Title") };
            printer.StartDoc();
            PrintValues(printer, knockCounts, knockDerates, heavyKnockDerateCounts);
            printer.EndDoc();
        }

        /// <summary>
        /// Prints the values of the ECM of the given connection and module (the print toolbar's)
        /// with the given printer: the knock counts of the cylinders its banks keep, its knock
        /// derate and heavy knock derate counts, those of the features it has.
        /// </summary>
        public void Print(object pKernel, string bstrConnetionId, int ModuleID, VSPrinter pPrinter, int lFeatureID)
        {
            if (model == null)
            {
                return;
            }
            try
            {
                model.InitModel(registryKeyPath, pKernel, ModuleID, int.Parse(bstrConnetionId, CultureInfo.InvariantCulture));
                EnabledFeature feature = EnabledFeature.Unknown;
                EnabledFeature derate = EnabledFeature.Unknown;
                model.IsFeatureAvailableForPrinting(ref feature, ref derate);

                var counts = new[] { new Dictionary<int, string>(), new Dictionary<int, string>() };
                string[] derates = new string[2];
                string[,] heavyKnockDerate = new string[2, 2];
                if (IsSupported(feature))
                {
                    long[] bankCylinders = new long[2];
                    model.GetBankCylinderCount(ref bankCylinders[KnockCountResetConstants.BankA], ref bankCylinders[KnockCountResetConstants.BankB]);
                    for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                    {
                        for (int cylinder = 1; cylinder <= bankCylinders[bank]; cylinder++)
                        {
                            counts[bank][cylinder] = model.GetDisplayValue(KnockCountResetTokens.KnockCount(cylinder, bank));
                        }
                        heavyKnockDerate[KnockCountResetConstants.PresentCount, bank] = model.ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateCountPresent, bank);
                        heavyKnockDerate[KnockCountResetConstants.PreviousCount, bank] = model.ReadCounterValue(KnockCountResetTokens.HeavyKnockDerateCountPrevious, bank);
                    }
                }
                if (IsSupported(derate))
                {
                    for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
                    {
                        derates[bank] = model.GetDisplayValue(KnockCountResetTokens.KnockDerate(bank));
                    }
                }

                pPrinter.StartDoc();
                if (!IsSupported(feature) && !IsSupported(derate))
                {
                    pPrinter.Paragraph = GetText("Title");
                    pPrinter.Paragraph = GetText("FeatureNotSupported");
                }
                else
                {
                    PrintValues(pPrinter, counts, derates, heavyKnockDerate);
                }
                pPrinter.EndDoc();
            }
            finally
            {
                model.ResetConnectionIDForPrinting();
            }
        }

        /// <summary>
        /// Resets the knock counts: once the ECM has, each cylinder of a bank shows the count it
        /// gave back for the bank.
        /// </summary>
        public void KnockCountReset()
        {
            if (!knockCountResetEnabled)
            {
                return;
            }
            view.SetStatus(GetText("ResetInProgress"));
            resetSucceeded = null;
            long valueA;
            long valueB;
            model.ResetKnockCount(out valueA, out valueB);
            if (resetSucceeded != ResetSuccessfulFor.KnockCount)
            {
                view.SetStatus(GetText("KnockCountResetFailed"));
                return;
            }
            long[] values = { valueA, valueB };
            for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
            {
                string value = values[bank].ToString(CultureInfo.InvariantCulture);
                for (int cylinder = 1; cylinder <= cylinders[bank]; cylinder++)
                {
                    knockCounts[bank][cylinder] = value;
                    view.ResetCurrentKnockCountColumn(cylinder, bank, value);
                }
            }
            view.SetStatus(GetText("KnockCountResetComplete"));
        }

        /// <summary>
        /// Resets the knock derate: once the ECM has, each bank shows the derate it gave back, and
        /// the user is asked to turn the key off (the engine leaves the derate at the next key
        /// cycle).
        /// </summary>
        public void KnockDerateReset()
        {
            if (!knockDerateResetEnabled)
            {
                return;
            }
            view.SetStatus(GetText("ResetInProgress"));
            resetSucceeded = null;
            double valueA;
            double valueB;
            model.ResetKnockDerate(out valueA, out valueB);
            if (resetSucceeded != ResetSuccessfulFor.KnockDerate)
            {
                view.SetStatus(GetText("KnockDerateResetFailed"));
                return;
            }
            view.ResetKnockDerateText(KnockCountResetConstants.BankA, valueA);
            view.ResetKnockDerateText(KnockCountResetConstants.BankB, valueB);
            knockDerates[KnockCountResetConstants.BankA] = valueA.ToString(CultureInfo.InvariantCulture);
            knockDerates[KnockCountResetConstants.BankB] = valueB.ToString(CultureInfo.InvariantCulture);
            view.SetStatus(GetText("KnockDerateResetComplete"));
            view.ShowKeyOffMessage();
        }

        public void OnLeftBankHKDCountReset()
        {
            ResetHeavyKnockDerateCounts(KnockCountResetConstants.BankA, "LeftBankResetComplete");
        }

        public void OnRightBankHKDCountReset()
        {
            ResetHeavyKnockDerateCounts(KnockCountResetConstants.BankB, "RightBankResetComplete");
        }

        public void ShowInstructionsDialog()
        {
            MessageBox.Show(GetText("Instructions"), GetText("InstructionsTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Private methods

        private static bool IsSupported(EnabledFeature feature)
        {
            return feature != EnabledFeature.FeatureNotSupported && feature != EnabledFeature.Unknown;
        }

        private void SetButtonStates(bool knockCount, bool knockDerate, bool heavyKnockDerateCount)
        {
            view.ChangeStateOfKnockCountResetButton(knockCount);
            view.ChangeStateOfKnockDerateResetButton(knockDerate);
            view.ChangeStateOfLeftBankHKDCountButton(heavyKnockDerateCount);
            view.ChangeStateOfRightBankHKDCountButton(heavyKnockDerateCount);
        }

        /// <summary>
        /// Has the model report the bank's HDK flag, which sets the bank's reset button.
        /// </summary>
        private void ReportFlagState(int bank)
        {
            flagBank = bank;
            model.GetHDKCFlagStateType(bank);
        }

        /// <summary>
        /// Resets a bank's heavy knock derate counts; the model reports the counts the ECM then
        /// holds and the bank's HDK flag (cleared, so its reset button goes off).
        /// </summary>
        private void ResetHeavyKnockDerateCounts(int bank, string completeText)
        {
            if (!heavyKnockDerateCountResetEnabled)
            {
                return;
            }
            view.SetStatus(GetText("ResetInProgress"));
            errorReported = false;
            flagBank = bank;
            if (bank == KnockCountResetConstants.BankA)
            {
                model.ResetLBHDKCounts();
            }
            else
            {
                model.ResetRBHDKCounts();
            }
            view.SetStatus(GetText(errorReported ? "HeavyKnockDerateCountResetFailed" : completeText));
        }

        private void SetHeavyKnockDerateCount(int countType, int bank, string value)
        {
            heavyKnockDerateCounts[countType, bank] = value;
            view.SetHDKCountText(countType, bank, value);
        }

        /// <summary>
        /// The document: the title, a line a cylinder with its knock count on each bank, then the
        /// knock derate and heavy knock derate counts of each bank (a value it has none of is left
        /// empty), the values separated by tabs.
        /// </summary>
        private void PrintValues(VSPrinter printer, Dictionary<int, string>[] counts, string[] derates, string[,] heavyKnockDerate)
        {
            printer.Paragraph = GetText("Title");
            printer.Paragraph = string.Empty;
            printer.Paragraph = Line(GetText("CylinderColumn"), GetText("BankAColumn"), GetText("BankBColumn"));
            int rows = Math.Max(counts[KnockCountResetConstants.BankA].Count, counts[KnockCountResetConstants.BankB].Count);
            for (int cylinder = 1; cylinder <= rows; cylinder++)
            {
                string valueA;
                string valueB;
                counts[KnockCountResetConstants.BankA].TryGetValue(cylinder, out valueA);
                counts[KnockCountResetConstants.BankB].TryGetValue(cylinder, out valueB);
                printer.Paragraph = Line(cylinder.ToString(CultureInfo.InvariantCulture), valueA, valueB);
            }
            printer.Paragraph = Line(GetText("KnockDerateRow"), derates[KnockCountResetConstants.BankA], derates[KnockCountResetConstants.BankB]);
            printer.Paragraph = Line(GetText("PresentCountRow"), heavyKnockDerate[KnockCountResetConstants.PresentCount, KnockCountResetConstants.BankA],
                heavyKnockDerate[KnockCountResetConstants.PresentCount, KnockCountResetConstants.BankB]);
            printer.Paragraph = Line(GetText("PreviousCountRow"), heavyKnockDerate[KnockCountResetConstants.PreviousCount, KnockCountResetConstants.BankA],
                heavyKnockDerate[KnockCountResetConstants.PreviousCount, KnockCountResetConstants.BankB]);
        }

        private static string Line(string name, string bankA, string bankB)
        {
            return name + "\t" + bankA + "\t" + bankB;
        }

        private string GetText(string id)
        {
            return stringProvider == null ? id : stringProvider.GetLocalizedString(id);
        }

        private void ShowError(FeatureError error)
        {
            if (errorDisplay != null)
            {
                errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, GetText(error.ToString()), (int)error), GetText("Title"));
            }
        }

        #endregion

        #region Model events

        private void OnKnockCountMonitorUpdated(object sender, KnockCountMonitorUpdatedEventArgs e)
        {
            knockCounts[e.Bank][e.Cylinder] = e.Value;
            view.UpdateKnockCountText(e.Cylinder, e.Bank, e.Value);
        }

        private void OnKnockDerateMonitorUpdated(object sender, KnockDerateMonitorUpdatedEventArgs e)
        {
            knockDerates[e.Bank] = e.Value;
            view.SetKnockDerateText(e.Bank, e.Value);
        }

        private void OnHeavyKnockDerateCountMonitorUpdated(object sender, HeavyKnockDerateCountMonitorUpdatedEventArgs e)
        {
            heavyKnockDerateCounts[e.CountType, e.Bank] = e.Value;
            view.UpdateHDKCountText(e.CountType, e.Bank, e.Value);
        }

        /// <summary>
        /// A heavy knock derate count the model wrote: the page shows the value the ECM now holds.
        /// </summary>
        private void OnCounterParameterUpdated(object sender, KnockCounterParameterUpdatedEventArgs e)
        {
            for (int bank = KnockCountResetConstants.BankA; bank <= KnockCountResetConstants.BankB; bank++)
            {
                int countType;
                if (e.CounterParameterId == model.GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPresent))
                {
                    countType = KnockCountResetConstants.PresentCount;
                }
                else if (e.CounterParameterId == model.GetupdatedHDKCounters(bank, KnockCountResetTokens.HeavyKnockDerateCountPrevious))
                {
                    countType = KnockCountResetConstants.PreviousCount;
                }
                else
                {
                    continue;
                }
                string value = e.Value.ToString(CultureInfo.InvariantCulture);
                heavyKnockDerateCounts[countType, bank] = value;
                view.UpdateHDKCountText(countType, bank, value);
            }
        }

        /// <summary>
        /// The HDK flag of the bank last asked for: its reset button is enabled while it is set.
        /// </summary>
        private void OnButtonStateUpdated(object sender, KnockCountButtonStateUpdatedEventArgs e)
        {
            bool state = heavyKnockDerateCountResetEnabled && e.Value;
            if (flagBank == KnockCountResetConstants.BankA)
            {
                view.ChangeStateOfLeftBankHKDCountButton(state);
            }
            else
            {
                view.ChangeStateOfRightBankHKDCountButton(state);
            }
        }

        private void OnResetSuccess(object sender, KnockCountResetSuccessEventArgs e)
        {
            resetSucceeded = e.Value;
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorReported = true;
            ShowError(e.Error);
        }

        #endregion
    }
}
