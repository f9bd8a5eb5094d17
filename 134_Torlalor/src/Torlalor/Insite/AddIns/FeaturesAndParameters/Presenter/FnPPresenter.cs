using System;
using System.Collections.Generic;
using System.Globalization;
using C1.Win.C1FlexGrid;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model;
using Torlalor.Insite.AddIns.FeaturesAndParameters.View;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter
{
    /// <summary>
    /// Fills the page's tree grid with the modules, features, sub-features and parameters of the
    /// ECM and writes an edited parameter value to the ECM: a value is written only where the
    /// tool security and password level allow it, the parameter is not locked and the value lies
    /// within its limits.
    /// </summary>
    public class FnPPresenter : FnPPresenterBase
    {
        private const int ModuleOutline = 1;
        private IFnPModel model;
        private string connectionId;

        /// <summary>
        /// The parameter of each parameter row.
        /// </summary>
        private readonly Dictionary<int, IFnPElement> parameterRows = new Dictionary<int, IFnPElement>();

        public FnPPresenter(IFnPView view)
        {
            FnpView = view;
        }

        /// <summary>
        /// The page's model and the connection it reads; the grid is filled from the ECM.
        /// </summary>
        public void SetModel(IFnPModel fnpModel, string connection)
        {
            model = fnpModel;
            connectionId = connection;
            FnpView.SetTitle(AddInLocalizer.GetString("Tools_FeaturesAndParameters"));
            FnpView.SetColumnCaptions(AddInLocalizer.GetString("Column_Name"), AddInLocalizer.GetString("Column_Value"), AddInLocalizer.GetString("Column_Unit"),
                AddInLocalizer.GetString("Column_Minimum"), AddInLocalizer.GetString("Column_Maximum"), AddInLocalizer.GetString("Column_LockState"));
            Load();
        }

        /// <summary>
        /// Reads the features and parameters from the ECM into the grid.
        /// </summary>
        public void Load()
        {
            FnpView.ClearRows();
            parameterRows.Clear();
            model.PrepareFnPDataObject(connectionId);
            IFeaturesAndParametersDataOM dataOM = model.GetFnPDataObject();
            if (dataOM == null)
            {
                FnpView.ShowStatus(AddInLocalizer.GetString("Error_ReadFailed"));
                return;
            }
            PopulateModules(dataOM.Modules, ModuleOutline);
            FnpView.ShowStatus(string.Empty);
        }

        /// <summary>
        /// Only a parameter's value is edited.
        /// </summary>
        public void OnStartEdit(object sender, RowColEventArgs e)
        {
            e.Cancel = !parameterRows.ContainsKey(e.Row);
        }

        /// <summary>
        /// The edited value is written to the ECM, or refused with the reason in the status line
        /// (the cell keeps its value).
        /// </summary>
        public void OnValidateEdit(object sender, ValidateEditEventArgs e)
        {
            IFnPElement element;
            if (!parameterRows.TryGetValue(e.Row, out element))
            {
                return;
            }
            string value = FnpView.EditedText.Trim();
            string refusal = CheckWrite(element, value);
            if (refusal == null)
            {
                var moduleIdMap = new Dictionary<int, Dictionary<string, object>>
                {
                    { element.ModuleId, new Dictionary<string, object> { { element.Id.ToString(CultureInfo.InvariantCulture), value } } }
                };
                if (model.SendToECM(moduleIdMap).ContainsKey(element.ModuleId))
                {
                    refusal = StringUtil.GetString("Error_WriteRefused", element.Name);
                }
            }
            if (refusal != null)
            {
                FnpView.ShowStatus(refusal);
                e.Cancel = true;
                return;
            }
            element.RefreshElement(false, true);
            FnpView.ShowStatus(StringUtil.GetString("Info_Written", element.Name, element.Value));
        }

        /// <summary>
        /// Why the value may not be written; null when it may.
        /// </summary>
        private string CheckWrite(IFnPElement element, string value)
        {
            if (!model.HasUserRights())
            {
                return StringUtil.GetString("Error_ToolLevel", model.GetCurrentToolLevel());
            }
            // A module other than the ECM is written only with a password.
            if (element.ModuleId != (int)Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier.ECM && model.GetCurrentPasswordLevel() == ECMPasswordType.None)
            {
                return AddInLocalizer.GetString("Error_Password");
            }
            if (CheckFnPElementLockState(element))
            {
                return StringUtil.GetString("Error_Locked", element.Name);
            }
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return StringUtil.GetString("Error_InvalidValue", value, element.Name);
            }
            switch (ValidateLimits(element, number))
            {
                case ValidateLimit.MinLimitExceeded:
                case ValidateLimit.MaxLimitExceeded:
                    return StringUtil.GetString("Error_OutOfLimits", value, element.MinValue, element.MaxValue, element.Unit);
            }
            return null;
        }

        /// <summary>
        /// Where the value lies against the parameter's limits (a limit the ECM does not give
        /// holds no value back).
        /// </summary>
        private static ValidateLimit ValidateLimits(IFnPElement element, double number)
        {
            double limit;
            if (double.TryParse(element.MinValue, NumberStyles.Float, CultureInfo.InvariantCulture, out limit) && number < limit)
            {
                return ValidateLimit.MinLimitExceeded;
            }
            if (double.TryParse(element.MaxValue, NumberStyles.Float, CultureInfo.InvariantCulture, out limit) && number > limit)
            {
                return ValidateLimit.MaxLimitExceeded;
            }
            return ValidateLimit.WithinLimit;
        }

        #region FnPPresenterBase

        protected override void PopulateSmartDevices(IModules smartDevices)
        {
            PopulateModules(smartDevices, ModuleOutline);
        }

        /// <summary>
        /// An element the ECM does not let be written is locked.
        /// </summary>
        protected override bool CheckFnPElementLockState(IFnPElement element)
        {
            return !element.IsEditable(null);
        }

        protected override float GetPrecission(IFnPElement element, int moduleType)
        {
            return model.GetPrecission(element, moduleType);
        }

        protected override void PopulateModule(IModule module, bool isMultiModule, int gridOutlineLevel)
        {
            FnpView.AddRow(gridOutlineLevel, module.MarketName, null, null, null, null, null);
            PopulateFeatures(module.ModuleFeatures, gridOutlineLevel + 1);
        }

        protected override void PopulateFeature(IFeature feature, int gridOutLineLevel)
        {
            int row = FnpView.AddRow(gridOutLineLevel, feature.Name, null, null, null, null, LockState(feature));
            PopulateSubFeatures(feature.ModuleSubFeatures, row, gridOutLineLevel + 1);
            PopulateParameters(feature.ParameterCtrl, gridOutLineLevel + 1);
        }

        protected override void PopulateSubFeature(ISubFeature subFeature, int parentRow, int gridOutLineLevel)
        {
            int row = FnpView.AddRow(gridOutLineLevel, subFeature.Name, null, null, null, null, LockState(subFeature));
            PopulateParameters(subFeature.ParameterCtrl, gridOutLineLevel + 1);
            PopulateSubFeatures(subFeature.ModuleSubFeatures, row, gridOutLineLevel + 1);
        }

        protected override void PopulateParameter(IParameter parameter, int gridOutLineLevel)
        {
            string value = IsFeatureDisabled(parameter) ? parameter.DisabledReason : parameter.Value;
            int row = FnpView.AddRow(gridOutLineLevel, parameter.Name, value, parameter.Unit, parameter.MinValue, parameter.MaxValue, LockState(parameter));
            parameterRows[row] = parameter;
        }

        #endregion

        private string LockState(IFnPElement element)
        {
            return AddInLocalizer.GetString(CheckFnPElementLockState(element) ? "LockState_Locked" : "LockState_Unlocked");
        }
    }
}
