using System;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.View
{
    /// <summary>
    /// The features-and-parameters page: a tree grid of the ECM's modules, features,
    /// sub-features and parameters (name indented by its level, value, unit, minimum, maximum,
    /// lock state) whose values are edited in place, and a status line.
    /// </summary>
    [Guid("0134F9A2-5C1D-4E7B-9A34-013400000002")]
    [ComVisible(true)]
    [ProgId("Torlalor.FeaturesAndParametersView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesAndParametersView : ECMPropertyPage, IFnPView
    {
        private const int NameCol = 0;
        private const int ValueCol = 1;
        private const int UnitCol = 2;
        private const int MinimumCol = 3;
        private const int MaximumCol = 4;
        private const int LockStateCol = 5;

        private FnPPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public FeaturesAndParametersView()
        {
            InitializeComponent();
            presenter = new FnPPresenter(this);
            gridFnP.StartEdit += presenter.OnStartEdit;
            gridFnP.ValidateEdit += presenter.OnValidateEdit;
        }

        #region ECMPropertyPage

        /// <summary>
        /// The helper holds the model; the presenter fills the grid from it.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            var helper = GetDocument<FeaturesAndParametersModel>(pUnkHelper);
            presenter.SetModel(helper.FnPModel, helper.Connection);
        }

        protected override void UnLoad()
        {
            gridFnP.StartEdit -= presenter.OnStartEdit;
            gridFnP.ValidateEdit -= presenter.OnValidateEdit;
            presenter = null;
        }

        #endregion

        #region IFnPView

        public string EditedText
        {
            get { return gridFnP.Editor == null ? string.Empty : gridFnP.Editor.Text; }
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetColumnCaptions(string name, string value, string unit, string minimum, string maximum, string lockState)
        {
            gridFnP[0, NameCol] = name;
            gridFnP[0, ValueCol] = value;
            gridFnP[0, UnitCol] = unit;
            gridFnP[0, MinimumCol] = minimum;
            gridFnP[0, MaximumCol] = maximum;
            gridFnP[0, LockStateCol] = lockState;
        }

        public void ClearRows()
        {
            gridFnP.Rows.Count = gridFnP.Rows.Fixed;
        }

        /// <summary>
        /// The name is indented by the row's outline level, as the tree shows it.
        /// </summary>
        public int AddRow(int outlineLevel, string name, string value, string unit, string minimum, string maximum, string lockState)
        {
            int row = gridFnP.Rows.Count;
            gridFnP.Rows.Count = row + 1;
            gridFnP[row, NameCol] = new string(' ', 4 * (outlineLevel - 1)) + name;
            gridFnP[row, ValueCol] = value;
            gridFnP[row, UnitCol] = unit;
            gridFnP[row, MinimumCol] = minimum;
            gridFnP[row, MaximumCol] = maximum;
            gridFnP[row, LockStateCol] = lockState;
            return row;
        }

        public void ShowStatus(string text)
        {
            lblStatus.Text = text;
        }

        #endregion
    }
}
