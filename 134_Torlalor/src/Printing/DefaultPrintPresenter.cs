using System;
using System.Data;
using System.Linq;
using System.Text;
using Torlalor.Insite.AddIns.FeaturesAndParameters;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.DataManager;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Configs;
using System.Drawing;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.Common;
using VSPrinter8Lib;
using Torlalor.INSITE.CNL.Command;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Model;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Services;
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.AddInFramework.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;

namespace Printing
{
    /// <summary>
    /// Responsible for creating a CSV file
    /// </summary>
    internal class DefaultPrintPresenter : FnPPresenterBase, IFnPPrintPresenter
    {
        #region Instance Variables
        private IFnPModel _Model;
		private object _ParamValue = string.Empty;
        private PrintFormat _PrintFormat;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new DefaultPrintPresenter instance.
        /// </summary>
        public DefaultPrintPresenter(IFnPModel model)
        {
            _Model = model;
            _PrintFormat = new PrintFormat();
        }
        #endregion

        /// <summary>
        /// Responsible for Creating CSV file which has FnP data
        /// </summary>
        /// <param name="moduleType">ModuleType</param>
        /// <param name="FeatureID">FeatureID</param>
        /// <param name="controlName">ControlName</param>
        public void CreateCSVFile(string moduleType, string FeatureID, string controlName)
        {
            // The header has seven names; each data row writes every column except StatusImage, so
            // column count must match for the file to line up.
            const string Header = "Module,Feature,Subfeature,Parameter Label,Parameter Status,Value,Unit";
            StringBuilder strContent = new StringBuilder();
            strContent.Append(Header);
            // FeatureID 0 walks every cross-module feature, so the export always covers the whole
            // device regardless of the moduleType and FeatureID arguments.
            PopulateGrid(_Model.Datamanager.FnpData, 0);
            // Rows are read from DataManager.LatestDataTable, not from anything this presenter
            // builds, since PopulateParameter here adds no rows.
            DataTable dataTable = DataManager.LatestDataTable;
            foreach (DataRow row in dataTable.Rows)
            {
                strContent.AppendLine();
                foreach (DataColumn col in dataTable.Columns)
                {
                    if (col.Ordinal != (int)enFnPGridColumns.StatusImage)
                    {
                        if (col.Ordinal == (int)enFnPGridColumns.Value)
                        {
                            // The Value column prints the value held in each row's cell.
                            strContent.Append("\"" + row[col]);
                        }
                        else if (col.Ordinal == (int)enFnPGridColumns.Unit || col.Ordinal == (int)enFnPGridColumns.ID)
                        {
                            strContent.Append("\"" + row[col]);
                        }
                        else if (col.Ordinal == (int)enFnPGridColumns.Label || col.Ordinal == (int)enFnPGridColumns.Module || col.Ordinal == (int)enFnPGridColumns.Feature ||
                            col.Ordinal == (int)enFnPGridColumns.SubFeature || col.Ordinal == (int)enFnPGridColumns.LockStatus)
                        {
                            // These text columns are wrapped in quotes on both sides, so commas
                            // inside labels or names stay in one field.
                            strContent.Append("\"" + row[col]);
                        }
                        else
                        {
                            strContent.Append("\"" + row[col]);
                        }
                        // Column ordinal 7 is followed by a bare comma; every other column closes
                        // its opening quote before the comma.
                        if (col.Ordinal == 7)
                        {
                            strContent.Append(",");
                        }
                        else
                        {
                            strContent.Append("\"" + ",");
                        }
                    }
                }
            }
            // Writing the file is left to the model; this method only builds the text, header
            // first and rows after a line break each.
            this._Model.SaveToCSV(strContent.ToString());
        }
		/// <summary>
		/// To print image in the tool format.
		/// </summary>
		/// <param name="panel">Panel of the view</param>
		/// <param name="text">Text to be added on the top of the image</param>
		/// <param name="fontSize">Size of the font</param>
		/// <param name="printtool">Reference to the printtool which is supposed to be printed</param>
		/// <param name="drawingHeight">Defines the height where it is supposed to place in the view</param>
		public void PrintImageInToolFormat(Object panel, string text, int fontSize, VSPrinter printtool, int drawingHeight)
		{
			PopulateGrid(_Model.Datamanager.FnpData, 0);
            // Cleared before printing; each row's value is read from its Value cell below.
            _ParamValue = string.Empty;
            DataTable dataTable = new DataTable();
            dataTable = DataManager.LatestDataTable;
            // With null text nothing is printed at all, not even the header row.
            if (text != null)
            {
                _PrintFormat.CellFontName = "Georgia";
                _PrintFormat.CellFontSize = 10;
                _PrintFormat.ImageFontSize = _PrintFormat.CellFontSize + 6;
                _PrintFormat.ImageFontName = _PrintFormat.CellFontName;
                // Grow the gap in steps of 100 until twice the gap reaches one hundredth of the
                // chartable width; for a width of 50000 the target is 500, so the gap stops at the
                // first multiple of 100 at or above 250 from its start value.
                while (_PrintFormat.ImageGap * 2 < (_PrintFormat.ChartableWidth / 100))
                {
                    _PrintFormat.ImageGap += 100;
                    _PrintFormat.ImageHeight = _PrintFormat.ImageWidth;
                }
                // Picture box side is one hundredth of the width less a gap on each side, so it
                // becomes zero or negative if the gap grows past half that amount.
                _PrintFormat.PictureBoxHeight = (_PrintFormat.ChartableWidth / 100) - 2 * _PrintFormat.ImageGap;
                _PrintFormat.PictureBoxWidth = (_PrintFormat.ChartableWidth / 100) - 2 * _PrintFormat.ImageGap;
                _PrintFormat.CellGap = 20;

                // Start the section at the caller's height so the title sits below whatever was
                // already drawn on the page.
                printtool.Section(printtool.CurrentPage).Y1 = drawingHeight;
                printtool.TextAlign = TextAlignSettings.taJustTop;
                printtool.FontName = _PrintFormat.ImageFontName;
                printtool.FontSize = _PrintFormat.ImageFontSize;
                printtool.FontUnderline = true;
                printtool.Paragraph = text;
                printtool.FontUnderline = false;
                printtool.TextAlign = TextAlignSettings.taLeftTop;
                printtool.FontName = _PrintFormat.CellFontName;
                printtool.FontSize = _PrintFormat.CellFontSize;
                printtool.FontBold = true;
                // The header starts 80 units down; each row is drawn 22 units below the one before.
                float tmp_textPosition = 80;
                                            //Draw Image Header 
                PrintStringRow(printtool, 0, tmp_textPosition, "Module", 0);
                PrintStringRow(printtool, 37, tmp_textPosition, "Parameter", 2);
                PrintStringRow(printtool, 55, tmp_textPosition, "Value", 2);
                // An empty paragraph ends the bold header line before the data rows are written in
                // normal weight.
                printtool.Paragraph = string.Empty;
                printtool.FontBold = false;
                foreach (DataRow row in dataTable.Rows)
                {
                    tmp_textPosition += 22;
                    foreach (DataColumn col in dataTable.Columns)
                    {
                        if (col.Ordinal != (int)enFnPGridColumns.StatusImage)
                        {
                            switch (col.Ordinal)
                            {
                                case (int)enFnPGridColumns.Value:
                                    {
                                        _ParamValue = row[col];
                                        // For parameter IDs 9011 and 9009, a value matching the
                                        // region or not-applicable text is printed blank.
                                        if (((_ParamValue.ToString() == Resources.Region_AS) || (_ParamValue.ToString() == Resources.Not_Applicable)) && ((Convert.ToString(row[(int)enFnPGridColumns.ID]) == "9011") || (Convert.ToString(row[(int)enFnPGridColumns.ID]) == "9009")))
                                        {
                                            _ParamValue = string.Empty;
                                        }
                                        // One module, parameter and value line is drawn only when
                                        // the loop reaches the Value column.
                                        PrintStringRow(printtool, 0, tmp_textPosition, row[(int)enFnPGridColumns.Module].ToString(), 0);
                                        PrintStringRow(printtool, 37, tmp_textPosition, row[(int)enFnPGridColumns.Label].ToString(), 2);
                                        PrintStringRow(printtool, 55, tmp_textPosition, _ParamValue + " " + row[(int)enFnPGridColumns.Unit].ToString(), 2);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }


                }
                

            }
		}

        /// <summary>
        /// Getting the Fnp Data In Text Format to Print It In Properties Report
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="text"></param>
        /// <param name="fontSize"></param>
        /// <param name="moduleType"></param>
        /// <returns>Returns the FnP data in text format</returns>
        public string GetFnPDataInTextFormat(Object panel, string text, int fontSize, int moduleType)
        {
            // Text export is not produced by this presenter; callers always get the fixed string.
            return "NA";   
        }
        #region FnP Specific Method Definitions
        /// <summary>
        /// CheckFnPElementLockState
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override bool CheckFnPElementLockState(IFnPElement element)
        {
            return false;
        }
        /// <summary>
        /// Populate module details.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="isMultiModule"></param>
        /// <param name="gridOutlineLevel"></param>
        protected override void PopulateModule(IModule module, bool isMultiModule, int gridOutlineLevel)
        {
            // Unavailable modules contribute nothing, matching PopulateSmartDevices, which counts
            // only available ones.
            if (module.Property.IsElementAvail == false)
            {
                return;
            }
            PopulateFeatures(module.ModuleFeatures, gridOutlineLevel);
        }
        /// <summary>
        /// Populate Smart Devices
        /// </summary>
        /// <param name="smartDevices"></param>
        protected override void PopulateSmartDevices(IModules smartDevices)
        {
            foreach (IModule device in smartDevices.SortedModules.Values)
            {
                if (device.Property.IsElementAvail == true)
                {
                    NumberOfModules++;
                }
            }
        }
        /// <summary>
        /// Populate Feature details.
        /// </summary>
        /// <param name="feature"></param>
        protected override void PopulateFeature(IFeature feature, int gridOutLineLevel)
        {
            PopulateSubFeatures(feature.ModuleSubFeatures, 0, gridOutLineLevel);
            PopulateParameters(feature.ParameterCtrl, gridOutLineLevel);
        }

        /// <summary>
        /// Populate sub feature.
        /// </summary>
        /// <param name="subFeature"></param>
        /// <param name="parentRow"></param>
        /// <param name="outLineLevel"></param>
        protected override void PopulateSubFeature(ISubFeature subFeature, int parentRow, int outLineLevel)
        {
            // Parameters are walked only for sub-features without a special attribute; child
            // sub-features are walked in every case.
            if (subFeature.Property.PropertyAttribute.Attribute == enFeatureAttribute.None)
            {
                PopulateParameters(subFeature.ParameterCtrl, outLineLevel);
            }
            // The sub-feature ID is passed as the parent row of its children, so it must convert
            // to an int or Convert throws.
            PopulateSubFeatures(subFeature.ModuleSubFeatures, Convert.ToInt32(subFeature.ID), outLineLevel);
        }
        /// <summary>
        /// Populate parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="outLineLevel"></param>
        protected override void PopulateParameter(IParameter parameter, int outLineLevel)
        {
            
        }
        /// <summary>
        /// Get precision value for parameter
        /// </summary>
        /// <param name="element">Feature/subaddin/Parmeter</param>
        /// <param name="moduleType"></param>
        /// <returns></returns>
        protected override float GetPrecission(IFnPElement element, int moduleType)
        {
            return 1;
        }
		/// <summary>
		/// To print the row passed as param in the grid with given attributes
		/// </summary>
		/// <param name="printtool">Reference to the printtool which is supposed to be printed</param>
		/// <param name="startTextAlignment">Horizontal position where the text starts</param>
		/// <param name="textPosition">Text position where the paragraph starts</param>
		/// <param name="paramName">Text which has to be printed</param>
		/// <param name="columnIndex">Index of the column whose width is used</param>
		private void PrintStringRow(VSPrinter printtool, float startTextAlignment, float textPosition, string paramName, int columnIndex)
		{
            // Every cell is placed by absolute X and Y, so rows do not depend on where the
            // previous paragraph ended.
            printtool.CurrentX = startTextAlignment;
			printtool.CurrentY = textPosition;
            // Column 0 prints the text as given; other columns pass it through PrintHelper with
            // the same arguments, and any index above 2 uses the fourth width.
            switch (columnIndex)
            {
                case 0:
                    {
                        printtool.TextWidth = _PrintFormat.ColumnWidthByPercentage[0];
                        printtool.Paragraph = paramName;
                        break;
                    }
                case 1:
                    {
                        printtool.TextWidth = _PrintFormat.ColumnWidthByPercentage[1];
                        printtool.Paragraph = PrintHelper.GetPrintableText(paramName, @"\a", true);
                        break;
                    }
                case 2:
                    {
                        printtool.TextWidth = _PrintFormat.ColumnWidthByPercentage[2];
                        printtool.Paragraph = PrintHelper.GetPrintableText(paramName, @"\a", true);
                        break;
                    }
                default:
                    {
                        printtool.TextWidth = _PrintFormat.ColumnWidthByPercentage[3];
                        printtool.Paragraph = PrintHelper.GetPrintableText(paramName, @"\a", true);
                        break;
                    }
            }
        }
        private string GetTextWithItemLevel(int itemLevel)
        {
            string textWithItemLevel = string.Empty;
            // Each level adds ten spaces, so level 3 yields thirty; zero or negative yields an
            // empty string.
            for (int level = 0; level < itemLevel; level++)
            {
                textWithItemLevel += "          ";
            }
            return textWithItemLevel;
        }
        private void NewPrintingPage(VSPrinter printtool, int sectionHeight)
        {
            printtool.NewPage();
            // The new page's section bottom is set right after the page is created, so drawing
            // there stops at the given height.
            printtool.Section(printtool.CurrentPage).Y2 = sectionHeight;
        }
        /// <summary>
        /// Populate Feature details.
        /// </summary>
        /// <param name="feature"></param>
        private void PopulateFeature(IFeature feature, int parentId, int gridOutLineLevel)
        {
            PopulateSubFeatures(feature.ModuleSubFeatures, 0, gridOutLineLevel);
            PopulateParameters(feature.ParameterCtrl, gridOutLineLevel);
        }

        /// <summary>
        /// Populate sub feature.
        /// </summary>
        /// <param name="subFeature"></param>
        /// <param name="parentRow"></param>
        /// <param name="gridOutLineLevel"></param>
        private void PopulateNestedSubFeature(ISubFeature subFeature, int parentRow, int gridOutLineLevel)
        {
            if (subFeature.Property.PropertyAttribute.Attribute == enFeatureAttribute.None)
            {
                PopulateParameters(subFeature.ParameterCtrl, gridOutLineLevel);
            }
            PopulateSubFeatures(subFeature.ModuleSubFeatures, Convert.ToInt32(subFeature.ID), gridOutLineLevel);
        }
        #endregion
    }
}
