/*
 * Reads one engine module's parameter values, units and labels from the feature model as a single
 * group request, and shows them in a grid and as print text. The view's Load builds the
 * parameter-to-row mapping, SetModel hooks the model's Initialized and ErrorOccurred events, and
 * Init builds the cached fetch delegate. When the model reports initialization, the presenter
 * records the connection id, clears the cache and starts the model's view. The model's
 * ModuleListChanged event then drives LoadUIPage to fill the grid. Unload detaches the handlers
 * and turns the model's DAQ change back on.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.SpecialFeatures.Views;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Shared.Helpers;
using Torlalor.INSITE.Shared.Types;
using C1.Win.C1FlexGrid;
using System.Linq;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    public sealed class FeaturePresenter : IFeaturePresenter
    {
        private object kernel;
        private IFeatureView featureView;
        private IFeatureModel featureModel;
        private ILocalizedStringProvider localizedString;
        private IErrorDisplay errorDisplay;
        private string ConnectionId;
        private IArray InformationArray;
        private IArray EnginePropertyArray;
        /// <summary>
        /// The single module id (30) used by every fetch, grid fill and print; the array form is
        /// what ReadForLoop takes.
        /// </summary>
        private readonly int[] module = new int[1] { 30 };
        /// <summary>
        /// Group responses keyed by module id; cleared each time the model reports initialization,
        /// so a new connection id is queried afresh.
        /// </summary>
        Dictionary<int, IArray> InformationArrayCache = new Dictionary<int, IArray>();
        /// <summary>
        /// Set in Init; returns the cached response for a module id, or fetches and caches it. It
        /// stays null until Init runs, so LoadUIPage and the print methods need Init first.
        /// </summary>
        private Func<int, IArray> _retrieveInformationMethod;
        /// <summary>
        /// Each entry holds the parameter number sent in the group request, the value index in the
        /// response and the grid row it fills.
        /// </summary>
        private List<(int param, int idx, int row)> mapping = new List<(int, int, int)>();

        /// <summary>
        /// Occurs when the calibration lacks parameters.
        /// </summary>
        public event EventHandler CalibrationLackingParameters;
        
        /// <summary>
        /// Leaves the view unset and subscribes to no view event, so the mapping is filled only
        /// when the constructor taking a view is used.
        /// </summary>
        public FeaturePresenter()
        {
            featureView = null;
        }
        
        /// <summary>
        /// Subscribes to the view's Load so the mapping is built when the view loads.
        /// </summary>
        public FeaturePresenter(IFeatureView featureView)
        {
            this.featureView = featureView;
            featureView.Load += featureView_Load;
        }
        
        /// <summary>
        /// Looks up a localized string for defaultString; when the provider reports failure, the
        /// result falls back to defaultString's own text. The provider is set in Init.
        /// </summary>
        private string GetResourceString(object defaultString)
        {
            string result = null;
            if (localizedString.GetString(out result, defaultString) == false)
            {
                result = defaultString.ToString();
            }
            return result;
        }
        
        
        
        #region Event Handlers

        private void featureView_Load(object sender, EventArgs e)
        {
            // The grid's layout: module 30's engine hours since fitting, rated life, life used and
            // life remaining (rows 0-3), the life cycles of injectors 1-4 (rows 5-8) and the life
            // cycle limit (row 10), each with its value index in the group response.
            mapping.Clear();
            mapping.AddRange(new[] { (1, 0, 0), (2, 1, 1), (3, 2, 2), (4, 3, 3), (5, 4, 5), (6, 5, 6), (7, 6, 7), (8, 7, 8), (9, 8, 10) });
        }

        /// <summary>
        /// Raised by the model after SetModel. It requests DAQ rate 200 and then disables DAQ
        /// change, and it shows a busy indicator that LoadUIPage later clears.
        /// </summary>
        private void featureView_Initialized(object sender, InitArgs e)
        {
            ConnectionId = e.ConnectionId.ToString();
            InformationArrayCache.Clear();
            featureView.ShowWaitCursor();
            featureView.DAQRateChanged += featureView_DAQRateChanged;
            featureModel.ModuleListChanged += featureModel_ModuleListChanged;

            featureView.LogMessage($"House Keeping - Date and Time: {DateTime.Now} Feature Initialised", MessageType.VerboseInformationMessage);
            featureModel.eCMViewInitialized(e.AdapterId, e.DataLinkId, eFeatureViewType.Normal, e.ConnectionId);
            featureModel.dAQChangeInitiated(200);
            featureView.SetBusyIndicator(true, "Preparing data, please wait.");
            featureModel.dAQChangeEnabled(false);
        }

        /// <summary>
        /// Keeps the arrays from the event and then fills the grid; LoadUIPage replaces
        /// InformationArray with the cached group response for module 30.
        /// </summary>
        private void featureModel_ModuleListChanged(object sender, ModelArgs e)
        {
            this.InformationArray = e.Information;
            this.EnginePropertyArray = e.EngineProperty;
            featureView.LogMessage($"House Keeping - Date and Time: {DateTime.Now} Loading Features", MessageType.VerboseInformationMessage);
            this.LoadUIPage();
        }

        /// <summary>
        /// Every error is shown: EC_NODATASUPLIED as a no-data error, and any other id as a plain
        /// error.
        /// </summary>
        private void featureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ErrorsToManage errorList = new ErrorsToManage();
            if (e.ErrorId == (int)eErrorCodes.EC_NODATASUPLIED)
            {
                errorDisplay.ShowError(new FeatureError(e.ErrorDescription, errorList.GetTitleForError(e.ErrorId), ErrorType.NoData));
            }
            else
            {
                errorDisplay.ShowError(new FeatureError(e.ErrorDescription, errorList.GetTitleForError(e.ErrorId), ErrorType.Error));
            }
            // Id -1 is shown as an error and also raises CalibrationLackingParameters with null
            // event args.
            if (e.ErrorId == -1)
            {
                CalibrationLackingParameters?.Invoke(this, null);
            }
        }

        /// <summary>
        /// An unticked DAQ-rate box enables DAQ change and requests rate 200; a ticked box disables
        /// it, which is the state Initialized leaves.
        /// </summary>
        private void featureView_DAQRateChanged(object sender, EventArgs e)
        {
            if (featureView.DaqRateCheckBoxState == false )
            {
                featureModel.dAQChangeEnabled(true);
                featureModel.dAQChangeInitiated(200);
            }
            else
            {
                featureModel.dAQChangeEnabled(false);
            }
        }
        
        #endregion

        #region Private Methods



        /// <summary>
        /// Must run before the model raises Initialized, or that event goes unhandled; Unload
        /// removes these same two handlers.
        /// </summary>
        public void SetModel(IFeatureModel featureModel)
        {
            this.featureModel = featureModel;
            featureModel.Initialized += featureView_Initialized;
            featureModel.ErrorOccurred += featureModel_ErrorOccurred;
        }

        /// <summary>
        /// Fills columns 0-2 (value, unit, label) of each mapped row and blanks the spacer rows. It
        /// then clears the busy indicator and wait cursor set during initialization.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.ReadForLoop(module, mapping.Count);
            InformationArray = this._retrieveInformationMethod(module[0]);
            for (var i = 0; i < mapping.Count; i++)
            {
                // For example, entry (5, 4, 5) takes the command and unit for parameter 5 and the
                // value at response index 4, and writes them to grid row 5.
                var (param, idx, row) = mapping[i];
                var index = idx;
                var command = InformationArray.GetCommand(param);
                // When the view reports the parameter at position i unsupported, the view's empty
                // text is shown instead of a value. GetValueWODefault takes the index by ref, so
                // it gets a copy of idx.
                var value = featureView.CheckIfParameterSupported(0, i) ? InformationArray.GetValueWODefault(ref index) : featureView.EmpyString;
                var quantity = InformationArray.GetQuantityState(param);
                string unit = FeatureCommons.GetUnitText(quantity);
                var quantityLabel = InformationArray.GetQuantityLabel(command);

                featureView.SetValueInGrid(row, 0, value);
                featureView.SetValueInGrid(row, 1, unit, 2);
                featureView.SetValueInGrid(row, 2, quantityLabel);
            }

            // These rows lie between and after the mapped groups; 4 and 9 separate rows 0-3, 5-8
            // and 10. Only their value and unit columns are emptied.
            foreach (var i in new[] { 4, 9, 11, 13, 15 })
            {
                featureView.SetValueInGrid(i, 0, string.Empty);
                featureView.SetValueInGrid(i, 1, string.Empty);
            }

            featureView.ShowInformationText(CommonFeatureUtils.ModuleDescription(true));
            featureView.SetBusyIndicator(false);
            featureView.HideWaitCursor();
        }

        /// <summary>
        /// Reverses the Initialized and SetModel subscriptions, re-enables the DAQ change that
        /// Initialized disabled, and uninitializes the model's view.
        /// </summary>
        public void Unload()
        {
            errorDisplay.Clear();
            featureModel.ModuleListChanged -= featureModel_ModuleListChanged;
            featureModel.dAQChangeEnabled(true);
            featureModel.Initialized -= featureView_Initialized;
            featureModel.ErrorOccurred -= featureModel_ErrorOccurred;
            featureModel.eCMViewUnInitialized();
            featureView.DAQRateChanged -= featureView_DAQRateChanged;

        }

        #endregion

        #region IFeaturePresenter Methods

        /// <summary>
        /// errorDisplayValue must be an IErrorDisplay and kernel, when not null, an IKernel, or the
        /// casts throw InvalidCastException.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            localizedString = GlobalObjects.CommonLocalizedStringProvider;
            this.kernel = kernel;
            if (this.kernel != null)
            {
                ((IKernel)this.kernel).SetStatus(position: FormPosition.TopLeft);
            }
            // Results are cached per module id until the connection id is set, which clears the
            // cache, so later calls for the same id do not query the model again; the first call
            // is made here during Init, before any view event fires.
            _retrieveInformationMethod = id =>  // caching the commands for parameter in a module
            {
                if (InformationArrayCache.ContainsKey(id))
                {
                    return InformationArrayCache[id];
                }
                // On a miss, the group request for the mapping's parameters is sent three times,
                // and only the last response is kept and cached.
                For(i =>
                {
                    // The module id and the parameter numbers are narrowed to ushort for the
                    // request.
                    return this.featureModel.ModuleInformation.GetGroup((ushort)id, mapping.Select(x => (ushort)x.param).ToArray(), this.ConnectionId);
                }, 3, out var response);
                InformationArrayCache.Add(id, (IArray)response);
                return (IArray)response;
            };
            _retrieveInformationMethod(module[0]);
        }

        /// <summary>
        /// Calls commandAction repeat times with 0 to repeat-1 and returns the last result; a
        /// repeat of 0 or less returns null.
        /// </summary>
        private void For(Func<int, object> commandAction, int repeat, out object response)
        {
            response = null;
            for (int i = 0; i < repeat; ++i) response = commandAction(i);
        }

        /// <summary>
        /// Returns the same text as the text print, split at the line break into one list entry per
        /// line.
        /// </summary>
        public List<string> GetSpecialFeatureDataForToolPrint(object kernel, string connectionId, int moduleId)
        {
            return GetSpecialFeatureDataForTextPrint(kernel, connectionId, moduleId).Split(SpecialFeatureFileLayout.LineBreak).ToList();
        }
        
        /// <summary>
        /// The description comes first, then the lines in mapping order. Values are read through
        /// the cache, so a print after LoadUIPage reuses its response.
        /// </summary>
        public string GetSpecialFeatureDataForTextPrint(object kernel, string connectionId, int moduleId)
        {
            // The module's information as the page shows it: a line a parameter, its label, value
            // and unit, under the module's description.
            var information = this._retrieveInformationMethod(module[0]);
            var lines = new List<string> { CommonFeatureUtils.ModuleDescription(true) };
            foreach (var (param, idx, row) in mapping)
            {
                var index = idx;
                var unit = FeatureCommons.GetUnitText(information.GetQuantityState(param));
                // TrimEnd drops the trailing space when the unit text is empty, giving "label:
                // value".
                lines.Add($"{information.GetQuantityLabel(information.GetCommand(param))}: {information.GetValueWODefault(ref index)} {unit}".TrimEnd());
            }
            return string.Join(SpecialFeatureFileLayout.LineBreak.ToString(), lines);
        }
        
        #endregion

    }
}
