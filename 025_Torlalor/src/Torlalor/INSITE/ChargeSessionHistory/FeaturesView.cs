using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using FLEXGRIDHELPERLib;
using VSFlex8U;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
namespace Torlalor.INSITE.ChargeSessionHistory
{
  [ComVisible(true)]
    [Guid("3337FE1F-A149-41AF-9032-9CDF5DB06BEC")]
    [ProgId("Torlalor.ChargeSessionHistoryView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
  public sealed partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation, PRINTEDIMAGESAPILib.IPrintImageEx
  {
    #region Private Variables
    IFeaturesPresenter _Presenter;
    IErrorDisplay _errorDisplay;
    IContextSensitiveHelpProvider _helpProvider;
    ILocalizedStringProvider _localizedStringProvider;

    object _documentInstance;
    IFlexGridHelper _flexhelper;
    IVSFlexGrid _grid;
    #endregion
    //Private Variables
    #region Constructor
    public FeaturesView()
    {
      InitializeComponent();

      _flexhelper = new FlexGridHelperClass();

      _grid = new VSFlexGridClass();

      LayOutPage();
      // The log grid the page fills shows in the log group box, over the designer's grid, which
      // nothing fills.
      gboxLog.Controls.Add((Control)_grid);
      ((Control)_grid).BringToFront();
    }
    #endregion
    //Constructor
    #region Public Methods
    // Initialize the property page
    protected override void Init(string regKeyPath)
    {
      _localizedStringProvider = (ILocalizedStringProvider)new LocalizedStringProvider();
      //Initialize Presenter
      _Presenter = (IFeaturesPresenter)new FeaturesPresenter();
      // The presenter gets the view before Initialize and LoadLocalizedStrings, so calls it makes
      // back into the view's setters have a target.
      _Presenter.SetView(this);
      _Presenter.Initialize(regKeyPath);
      _Presenter.LoadLocalizedStrings(_localizedStringProvider);
    }

    /// <summary>
    /// Set feature helper pointer as the document pointer(the base pointer for all features) 
    /// </summary>
    protected override void SetHelper(object pUnkHelper)
    {
      _documentInstance = GetDocument<object>(pUnkHelper);
    }
    #endregion
    //Pubic Methods
    #region Private Methods
    #region IInfoView Members

    Guid IHelpInformation.GUID
    {
      get
      {
        // This always returns the empty Guid.
        return new Guid();
      }
    }

    private void EventProvider_OnInit(object sender, EventArgs e)
    {
      if (OnInit != null)
      {
        // The event is raised only when it has subscribers.
        OnInit(this, new InitArgs(RegistryKeyPath, _errorDisplay, Kernel));
      }
    }
    private void EventProvider_OnUnload(object sender, EventArgs e)
    {
      if (OnUnload != null)
      {
        OnUnload(this, null);
      }
    }

    // Sets the winform's title 
    public void SetTitle(string title)
    {
      lblTitle.Text = title;
    }

    // Sets the winform's sub title
    public void SetSubtitle(string subTitle)
    {
      lblSubTitle.Text = subTitle;
    }
    //to set the button text 
    public void SetButtonText(string helpButtonText)
    {
      btnClear.Text = helpButtonText;
    }
    // to set the table name and other localized strings here 
    public void SetLogGridTitle(string gridName)
    {
      // The grid title goes into header row 0, column 1, next to the leading column.
      _grid.Col = 1;
      _grid.Row = 0;
      _grid.Text = gridName;
    }
    // to set the total row and columns 
    public void SetLogGridRowColCount(int rowCount, int colCount)
    {
      // One header row and one leading column are added, so rowCount 5 and colCount 3 give 6 rows
      // and 4 columns.
      _grid.Rows = rowCount + 1;
      _grid.Cols = colCount + 1;
    }
    // to set the header row 
    public void SetLogGridHeader(int col, string headerName)
    {
      // The header row is always row 0. The caller's column index is used unchanged.
      _grid.set_TextMatrix(0, col, headerName);
    }

    // to update the values in the grid 
    public void UpdateLogGridValues(int row, string occurance, List<string> valueList)
    {
      // The occurrence goes in the leading column.
      _grid.set_TextMatrix(row, 0, occurance);
      for (int i = 0; i < valueList.Count; i++)
      {
        // Values start at column 1 because column 0 is the leading column. The row index is used
        // as given, so data rows must start at 1 to keep header row 0.
        _grid.set_TextMatrix(row, i + 1, valueList[i]);
      }
    }

    // If no data is fetched to load the page , disable it 
    public void DisableUI()
    {
      // Disabling the page also disables all of its child controls.
      this.Enabled = false;
    }
    #endregion
    #region Events
    public event System.EventHandler OnLoadUIPage;
    public event System.EventHandler<InitArgs> OnInit;
    public event System.EventHandler<ModelArgs> SetModel;
    public event System.EventHandler OnUnload;
    #endregion
    #region IPrintImageEx

    void PRINTEDIMAGESAPILib.IPrintImageEx.SerializeData(object pKernel, string bstrConnectionId, int ModuleID, out string bstrFnPData, int lFeatureID)
    {
      // This page has no serialized data. The out parameter still has to be assigned.
      bstrFnPData = null;
    }

    void PRINTEDIMAGESAPILib.IPrintImageEx.Print(object kernel, string connectionId, int ModuleID, VSPrinter8Lib.VSPrinter printer, int featureID)
    {
      try
      {
        // When the grid has no rows, nothing is printed, not even the title.
        if (_grid.Rows > 0)
        {
          printer.FontBold = true;
          printer.FontSize = 16;
          // The printer column count is set to the grid's column count before the title table and
          // again before the data table.
          printer.Columns = _grid.Cols;

          printer.Table = "^1500;" + ChargeSessionHistory.UI_CHARGE_SESSION_HISTORY;
          printer.Paragraph = string.Empty;

          printer.FontBold = false;
          printer.FontSize = 10;
          printer.Columns = _grid.Cols;

          for (int row = 0; row < _grid.Rows; row++)
          {
            StringBuilder rowValue = new StringBuilder();

            for (int column = 0; column < _grid.Cols; column++)
            {                       
              if (column != _grid.Cols - 1)
              {
                rowValue.Append(this._grid.get_TextMatrix(row, column));
                // Column 0 of each row carries a print format prefix. The header row uses a
                // different prefix from the data rows.
                rowValue.Append((column == 0 && row == 0) ? ";^1350;" : (column == 0 && row != 0) ? ";^1350;<600;" : string.Empty);
              }
              else
              {
                // The last column is appended on its own, with no prefix.
                rowValue.Append(this._grid.get_TextMatrix(row, column));
              }
            }
            printer.TableCell(PictureHandle.Null, rowValue.ToString());
          }

          printer.TableEnd();
          // This resets the printer to one column, so any output after this page is not laid out
          // as a table.
          printer.Columns = 1;
        }
      }
      catch (Exception exception)
      {
        // Print errors go to the shared handler and are not thrown back to the COM caller.
        ErrorHandler.ExceptionHandler(exception);
      }
    }
     

    #endregion
    //IPrintImageEx Implementation
    protected override void UnLoad()
    {
      base.UnLoad();
      if (_grid != null)
      {
        // This releases the COM grid right away instead of waiting for finalization. Setting it to
        // null afterwards makes the check skip a second release.
        // Only a COM grid is released; the grid here is a managed one on the page.
        if (Marshal.IsComObject(_grid)) Marshal.ReleaseComObject(_grid);
        _grid = null;
      }

      // UnLoad and Dispose both dispose the presenter. Nulling it here means it is disposed only
      // once.
      if (_Presenter != null)
      {
        _Presenter.Dispose();
        _Presenter = null;
      }

      // Will stop the display of all pending error dialogs.
      if (_errorDisplay != null)
      {
        _errorDisplay.StopErrorHandling();
      }

      _flexhelper = null;
      _documentInstance = null;
      _helpProvider = null;
      _errorDisplay = null;
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_Presenter != null)
        {
          _Presenter.Dispose();
          _Presenter = null;
        }

        // Will stop the display of all pending error dialogs.
        if (_errorDisplay != null)
        {
          _errorDisplay.StopErrorHandling();
        }
        _errorDisplay = null;
        _helpProvider = null;
        _flexhelper = null;
      }

      base.Dispose(disposing);
    }

    #endregion
    //Private Methods

  }
}
