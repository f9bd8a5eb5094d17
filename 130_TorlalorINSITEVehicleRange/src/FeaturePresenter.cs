using System;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// Joins the page and the model: the calculation method picked is written to the ECM (CalSel),
    /// an input that passes the model's format and limit checks is written, and the calculation
    /// output is read back from the ECM.
    /// </summary>
    public class FeaturePresenter : IFeaturePresenter
    {
        private readonly IFeatureView view;
        private IFeatureModel model;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// Listens to the page's events.
        /// </summary>
        public FeaturePresenter(IFeatureView view)
        {
            this.view = view;
            view.OnInit += (regKeyPath, display, kernel) => Init(regKeyPath, display, kernel);
            view.OnLoadUIPage += LoadUIPage;
            view.OnUnload += Unload;
            view.SetModel += SetModel;
            view.validateCell += key =>
            {
                if (view.TooltipState)
                {
                    view.HideToolTip();
                }
            };
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        public void SetModel(IFeatureModel featureModel)
        {
            model = featureModel;
            model.ErrorOccurred += (sender, e) => view.DisplayReadFailureMessage();
        }

        /// <summary>
        /// Fills the texts, the input grid (distance, fuel, time) and the output grid from the ECM.
        /// </summary>
        public void LoadUIPage()
        {
            view.SetTitle("Vehicle Range");
            view.SetSubtitle("Range and fuel economy calculation");
            view.SetInstructions("Choose a calculation method, enter its input and select Apply.");
            view.SetGroupBoxHeader("Calculation Method", "Show");
            view.SetButtonText("Help", "Apply");
            view.SetGridColumnHeader();
            for (int index = 0; index < FeatureModel.InputTokens.Length; index++)
            {
                string token = Token(FeatureModel.InputTokens[index]);
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(token);
                view.PopulateCalulationtGrid(index, info.DisplayName, model.GetDisplayValue(token), info.DisplayUnits);
            }
            for (int index = 0; index < FeatureModel.OutputTokens.Length; index++)
            {
                string token = Token(FeatureModel.OutputTokens[index]);
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(token);
                view.PopulateCalulationOutputGrid(index, info.DisplayName, model.GetDisplayValue(token), info.DisplayUnits);
            }
            foreach (CalculationMethod method in Enum.GetValues(typeof(CalculationMethod)))
            {
                if (method != CalculationMethod.None)
                {
                    view.EnableRadioButton(view.GetRowId(method));
                }
            }
        }

        /// <summary>
        /// Writes the method's number to CalSel; a method with an input opens its row.
        /// </summary>
        public bool SetCalculationMethodParm(CalculationMethod selectedMethod)
        {
            if (!model.SetCalSelTypeParameter(((int)selectedMethod).ToString(CultureInfo.InvariantCulture)))
            {
                view.DisplayFailureMessage();
                return false;
            }
            if (selectedMethod <= CalculationMethod.Time)
            {
                view.EnableRow(view.GetRowId(selectedMethod));
            }
            return true;
        }

        /// <summary>
        /// A value of the wrong format or out of the parameter's limits is not written.
        /// </summary>
        public void WriteInputParameter(CalculationMethod selectedMethod, string value)
        {
            if (selectedMethod < CalculationMethod.Distance || selectedMethod > CalculationMethod.Time
                || !model.ValidateInputFormat(selectedMethod, value))
            {
                view.DisplayValidateMessage();
                return;
            }
            int token = FeatureModel.InputTokens[(int)selectedMethod - 1];
            if (!model.validateParameterLimit(token, value))
            {
                string max, min;
                model.GetLimitValues(Token(token), out max, out min);
                view.ShowToolTip(view.GetRowId(selectedMethod), string.Format(CultureInfo.InvariantCulture, "Enter a value from {0} to {1}.", min, max));
                return;
            }
            if (!model.WriteInputParameters(token, value))
            {
                view.DisplayFailureMessage();
                return;
            }
            view.ApplyNewValue(selectedMethod, model.RemoveExtraZero(value));
            view.DisplaySuccessMessage();
            view.UpdateCalculationOutputGrid(model.GetDisplayValue(Token(FeatureModel.OutputTokens[0])));
        }

        public void WriteParameter(int token, string value)
        {
            model.WriteParameter(token, value);
        }

        /// <summary>
        /// The presenter holds nothing of its own to release: the host unloads the model.
        /// </summary>
        public void Unload()
        {
        }

        private static string Token(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
