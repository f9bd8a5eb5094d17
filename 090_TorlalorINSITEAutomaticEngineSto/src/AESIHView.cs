/*
 * Shows a page of four read-only grids (parameter names, units and values) with title and
 * instruction text, hosted as an ECM property page. It acts as a passive view driven through
 * events. The constructor builds the controls, creates the presenter and hooks it to
 * resetButtonClicked. The host then calls SetHelper, which raises SetModel, and Init, which raises
 * OnInit with the registry path, error display and kernel, then OnLoadUIPage, and only then wires
 * the Reset and Help clicks. The public Set and Populate methods are how titles, instructions, row
 * counts and grid cells get written. UnLoad and Dispose detach the click handlers, and UnLoad also
 * raises OnUnload.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AutomaticEngineStopInhibitHistory.View;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Interop.ECMSERVICESAPILib;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    /// <summary>
    /// COM registration uses this GUID and ProgId, and ClassInterfaceType.None generates no class
    /// interface, so COM clients reach the page only through the interfaces it implements.
    /// </summary>
    [Guid("29DB465F-A3C7-436E-8F00-AF3E04561725")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    [ProgId("Torlalor.AESIHView.1")]
    public class AESIHView : ECMPropertyPage, IAESIHView, IHelpInformation
    {
        /// <summary>
        /// Holds the presenter built in the constructor; no other assignment to it appears in this
        /// class.
        /// </summary>
        private IAESIHPresenter _view = null;

        private IErrorDisplay _errorDisplay;

        /// <summary>
        /// Read by BtnHelpClicked; while it is null, a Help click does nothing.
        /// </summary>
        private IContextSensitiveHelpProvider _helpProvider;

        private ILocalizedStringProvider _localizedStringProvider;

        private ShowInstructionDlg _showInstructionDlg;
        #region ECMPROPERTYPAGE_INTERFACE

        /// <summary>
        /// InitializeComponent runs before the presenter is created, so every control field is set
        /// by the time the presenter receives this view.
        /// </summary>
        public AESIHView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Nothing created the presenter, so no handler was attached before Init: it is
            // created here and hears the view's events and the reset.
            _view = new AESIHPresenter(this);
            // This subscription is made once per instance, but the button click that raises the
            // event is attached only later, in Init.
            resetButtonClicked += _view.OnResetButtonClicked;
        }

        /// <summary>
        /// Initialization of the property page will be done here
        /// </summary>
        /// <param name="regKeyPath">Registry path that contain the setting for Codes view</param>
        protected override void Init(string regKeyPath)
        {
            // The page icon comes from the same embedded resource that the info picture box draws
            // from.
            Icon = Torlalor.INSITE.AutomaticEngineStopInhibitHistory.Properties.Resources.INFORMATION_ICON;
            // OnLoadUIPage is raised without a null check, so a handler has to be attached before
            // Init runs, or Init throws a NullReferenceException. The grids are filled during this
            // call, before the reset handler exists.
            // The presenter was never initialized: it gets the error display and kernel first.
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
            // Raised after OnInit returns, so anything the OnInit handlers prepare exists before
            // the load handlers run.
            OnLoadUIPage();
            // The clicks are attached only after the load returns. Each further Init call adds
            // another copy of each handler, and RemoveListeners removes one copy per call.
            btnReset.Click += BtnResetClicked;
            btnHelp.Click += BtnHelpClicked;
        }

        /// <summary>
        /// Receives the helper object of the property page
        /// </summary>
        /// <param name="pUnkHelper"></param>
        protected override void SetHelper(object pUnkHelper)
        {
            // The base class receives the helper first. The as cast hands SetModel handlers null
            // when the helper does not implement IAESIHModel.
            base.SetHelper(pUnkHelper);
            // The helper (the model) never reached the presenter.
            SetModel?.Invoke(pUnkHelper as IAESIHModel);
        }

        #endregion

        #region IHELPINFORMATION_INTERFACE

        /// <summary>
        /// The help file's globally unique identifier.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return new Guid(); }
        }
        #endregion

        #region AESIHView_EVENTS

        /// <summary>
        /// Raised by Init right after OnInit, with no arguments.
        /// </summary>
        public event Action OnLoadUIPage;

        /// <summary>
        /// Raised by UnLoad after the click handlers are removed.
        /// </summary>
        public event Action OnUnload;

        /// <summary>
        /// Raised by SetHelper with the helper cast to IAESIHModel, or null.
        /// </summary>
        public event Action<IAESIHModel> SetModel;

        /// <summary>
        /// Carries the registry path, the error display and the kernel, in that order, exactly as
        /// Init passes them.
        /// </summary>
        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Raised by BtnResetClicked; the constructor subscribes the presenter's
        /// OnResetButtonClicked to it.
        /// </summary>
        public event Action resetButtonClicked;

        private void BtnResetClicked(object sender, EventArgs e)
        {
            // The null-conditional call leaves a click with no effect when nothing is subscribed.
            resetButtonClicked?.Invoke();
        }

        private void BtnHelpClicked(object sender, EventArgs e)
        {
            // The page itself is passed to ShowTopic.
            _helpProvider?.ShowTopic(this);
        }

        #endregion
        #region AESIHView_INTERFACE_METHODS

        /// <summary>
        /// set title text after reading from xml file
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
            descLbl.Text = title;
        }
        /// <summary>
        /// set sub title text after reading from xml file
        /// </summary>
        /// <param name="subTitle"></param>
        public void SetSubtitle(string subTitle)
        {
            // The text is set before the font is swapped; the new font does not affect which text
            // is shown.
            subTitleLbl.Text = subTitle;
            //to set the font bold for SUB-Title
            System.Drawing.Font currentFont = subTitleLbl.Font;
            // The bold copy keeps the current family and size, so repeated calls leave the label
            // bold at the same size.
            Font newFont = new Font(currentFont.FontFamily, currentFont.Size, FontStyle.Bold);
            subTitleLbl.Font = newFont;
        }
        /// <summary>
        /// set instruction header text after reading from xml file
        /// </summary>
        /// <param name="insructionHeader"></param>
        public void SetIntructionHeader(string insructionHeader)
        {
            // The instruction header is shown as the caption of the information group box, not in
            // a separate label.
            _informationGroupBox.Text = insructionHeader;
        }

        /// <summary>
        /// set instruction text after reading from xml file
        /// </summary>
        /// <param name="insructions"></param>
        public void SetIntructions(string insructions)
        {
            instructions.Text = insructions;
        }

        /// <summary>
        /// set  Automatic Engine Stop Info header text after reading from xml file
        /// </summary>
        /// <param name="autoEngineStopInfo"></param>
        public void SetAutoEngineStopInfo(string autoEngineStopInfo)
        {
            _autoEngionStopInfo.Text = autoEngineStopInfo;
        }

        /// <summary>
        /// set Short Term Inhibit Short Info Engine Data header text after reading from xml file
        /// </summary>
        /// <param name="shortTermInhibitInfoEng"></param>
        public void SetShortTermInhibitInfoEngine(string shortTermInhibitInfoEng)
        {
            _shortTermInfoEngine.Text = shortTermInhibitInfoEng;
        }

        /// <summary>
        /// set Short Term Inhibit Short Info External Devices Data header text after reading from xml file
        /// </summary>
        /// <param name="shortTermInhibitInfoExternal"></param>
        public void SetShortTermInhibitInfoExternalDevice(string shortTermInhibitInfoExternal)
        {
            _shortTermInfoExtDevice.Text = shortTermInhibitInfoExternal;
        }

        /// <summary>
        /// set Service Reset Info header text after reading from xml file
        /// </summary>
        /// <param name="serviceResetInfo"></param>
        public void SetServiceResetInfo(string serviceResetInfo)
        {
            _serviceReset.Text = serviceResetInfo;
        }
        /// <summary>
        /// Method is to set  the grid header
        /// </summary>
        public void SetUpGridHrader()
        {
            //Add the new row to the Automatic Engine Stop Info Data Grid
            gridAutoEngionStopInfo.Rows.Add();

            //Add the new row to the Short Term Inhibit Info Data Grid
            gridShortTermInfoEngine.Rows.Add();

            //Add the new row to the Service Reset Info Data Grid
            gridServiceReset.Rows.Add();


            //Add the new row to the Short Term Inhibit Info Data Grid
            gridShortTermInfoExtDevice.Rows.Add();
        }

        /// <summary>
        /// Method is to set  the button[Show Instruction] text
        /// </summary>
        public void SetButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }
        /// <summary>
        /// Method is to set button Display Name from ConfigFile
        /// </summary>
        /// <param name="showButtonText"></param>
        public void SetShowButtonText(string showButtonText)
        {
            // This writes the same Help button as SetButtonText, so whichever of the two runs last
            // decides the label.
            btnHelp.Text = showButtonText;
        }
        /// <summary>
        ///  set Reset SI Count Button
        /// </summary>
        /// <param name="resetButtonText"></param>
        public void SetResetButtonText(string resetButtonText)
        {
            // Only the caption changes; the click stays routed through BtnResetClicked.
            btnReset.Text = resetButtonText;
        }
        /// <summary>
        ///  Method to EnableExternalDeviceGrid
        /// </summary>
        public void EnableExternalDeviceGrid()
        {
            // The group box and its grid are both shown, because a visible grid inside a hidden
            // box would still not appear. Their starting visibility comes from the resource file,
            // and this class never hides them again.
            _shortTermInfoExtDevice.Visible = true;
            gridShortTermInfoExtDevice.Visible = true;
        }

        /// <summary>
        ///  Method to Populate Automatic Engine Stop Info Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="paramName"></param>
        /// <param name="unit"></param>
        public void PopulateAutoEngineStopInfoGrid(int row, string paramName, string unit)
        {
            // In the stop grid, columns 0 and 1 hold name and unit, and columns 2 and 3 are
            // written by PopulateAutoEngineStopInfoShortValue and PopulateAutoInfoGridLongValue.
            // The row is not range-checked here, so it must lie within the count set by
            // SetAutoInfoGridRowCount or SetUpGridHrader.
            gridAutoEngionStopInfo.SetData(row, 0, paramName);
            gridAutoEngionStopInfo.SetData(row, 1, unit);
        }
        /// <summary>
        ///  Method to Populate Automatic Engine Stop Info Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        public void PopulateAutoEngineStopInfoShortValue(int row, string value)
        {
            // Writes column 2 of the same row that PopulateAutoEngineStopInfoGrid labels.
            gridAutoEngionStopInfo.SetData(row, 2, value);
        }

        /// <summary>
        ///  Method to Populate Automatic Engine Stop Info Long Value Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        public void PopulateAutoInfoGridLongValue(int row, string value)
        {
            // Writes column 3, the widest column in the grid's ColumnInfo.
            gridAutoEngionStopInfo.SetData(row, 3, value);
        }

        /// <summary>
        ///  Method to Populate Short Term Inhibit Info Engine Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="paramName"></param>
        public void PopulateShortTermInfoEngineGrid(int row, string paramName)
        {
            // Only column 0 is written here. The value goes to column 2 through
            // PopulateShortTermInfoEngineValue, and this class writes nothing to column 1.
            gridShortTermInfoEngine.SetData(row, 0, paramName);
        }

        /// <summary>
        /// Method to Populate Short Term Inhibit Info Engine Long Value Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        public void PopulateShortTermInfoEngineValue(int row, string value)
        {
            gridShortTermInfoEngine.SetData(row, 2, value);
        }

        /// <summary>
        /// Method to Set Short Term Inhibit Info Engine Grid Row Count
        /// </summary>
        /// <param name="rowCount"></param>
        public void SetShortTermInfoEngineGridRowCount(int rowCount)
        {
            // Setting Rows.Count adds empty rows or drops trailing rows along with their data. Set
            // it before populating this grid, or earlier cells may be lost.
            gridShortTermInfoEngine.Rows.Count = rowCount;
        }

        /// <summary>
        /// Method to Set Automatic Engine Stop Info Data Grid Row Count
        /// </summary>
        /// <param name="rowCount"></param>
        public void SetAutoInfoGridRowCount(int rowCount)
        {
            // Same rule as the other row counts: shrinking drops trailing rows, for example going
            // from 5 to 3 discards rows 3 and 4.
            gridAutoEngionStopInfo.Rows.Count = rowCount;
        }

        /// <summary>
        ///  Method to Populate Service Reset Info Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="paramName"></param>
        /// <param name="unit"></param>
        public void PopulateServiceResetInfoGrid(int row, string paramName, string unit)
        {
            // In the service grid, column 0 holds the name, column 1 the unit, and column 2 the
            // value written by PopulateServiceResetInfoValue.
            gridServiceReset.SetData(row, 0, paramName);
            gridServiceReset.SetData(row, 1, unit);
        }

        /// <summary>
        ///  Method to Populate Service Reset Info Value Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        public void PopulateServiceResetInfoValue(int row, string value)
        {
            gridServiceReset.SetData(row, 2, value);
        }

        /// <summary>
        /// Method to Set Service Reset Info Grid Row Count
        /// </summary>
        /// <param name="rowCount"></param>
        public void SetServiceResetInfoGridRowCount(int rowCount)
        {
            // Drops or adds trailing rows, so set it before the PopulateServiceResetInfo calls.
            gridServiceReset.Rows.Count = rowCount;
        }

        /// <summary>
        ///  Method to Populate Short Term Inhibit Info External Device Grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="deviceValue"></param>
        /// <param name="numResetValue"></param>
        public void PopulateSIExternalDeviceGrid(int row, string deviceValue, string numResetValue)
        {
            // In the external-device grid, column 0 holds the device and column 1 the reset count;
            // this grid is only seen after EnableExternalDeviceGrid.
            gridShortTermInfoExtDevice.SetData(row, 0, deviceValue);
            gridShortTermInfoExtDevice.SetData(row, 1, numResetValue);
        }

        /// <summary>
        /// Method to Set Short Term Inhibit Info External Device Grid RowCount
        /// </summary>
        /// <param name="rowCount"></param>
        public void SetSIExternalDeviceGridRowCount(int rowCount)
        {
            // Drops or adds trailing rows of the external-device grid, as with the other row
            // counts.
            gridShortTermInfoExtDevice.Rows.Count = rowCount;
        }

        /// <summary>
        /// Method to Disable the UI
        /// </summary>
        public void DisableUI()
        {
            // Only the two buttons and four grids are disabled; labels, text boxes and group boxes
            // stay enabled, and this class has no call that enables them again.
            btnHelp.Enabled = false;
            btnReset.Enabled = false;
            gridAutoEngionStopInfo.Enabled = false;
            gridServiceReset.Enabled = false;
            gridShortTermInfoEngine.Enabled = false;
            gridShortTermInfoExtDevice.Enabled = false;
        }
        #endregion

        #region ECMPROPERTYPAGE_METHODS

        /// <summary>
        /// Forces unload of an ECM property page in a safe manner
        /// </summary>
        protected override void UnLoad()
        {
            // The click handlers come off before OnUnload is raised, so no button click is routed
            // while the unload handlers run.
            RemoveListeners();
            // The presenter was never told of the unload.
            OnUnload?.Invoke();
        }

        #endregion
        /// <summary>
        /// Remove listeners
        /// </summary>
        private void RemoveListeners()
        {
            // Removing a handler that is not attached has no effect, so this is harmless on a
            // second call.
            btnHelp.Click -= BtnHelpClicked;
            btnReset.Click -= BtnResetClicked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true; on the other path only the
            // base Dispose runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                RemoveListeners();

            }
            // The base Dispose runs last, after the container and handlers are dealt with.
            base.Dispose(disposing);
        }
        #region Fields
        /// <summary>
        /// Fills the page and holds all six group boxes.
        /// </summary>
        private System.Windows.Forms.Panel _aesiHViewPanel;
        /// <summary>
        /// Holds the designer components and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _statusGroupBox;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.RichTextBox instructions;
        private System.Windows.Forms.Label descLbl;
        private System.Windows.Forms.GroupBox _autoEngionStopInfo;
        private System.Windows.Forms.GroupBox _serviceReset;
        private System.Windows.Forms.GroupBox _shortTermInfoEngine;
        /// <summary>
        /// Read-only grid: adding, deleting, editing, sorting, dragging and resizing are all
        /// switched off in InitializeComponent.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid gridServiceReset;
        private C1.Win.C1FlexGrid.C1FlexGrid gridShortTermInfoEngine;
        private System.Windows.Forms.GroupBox _shortTermInfoExtDevice;
        private System.Windows.Forms.GroupBox _informationGroupBox;
        private C1.Win.C1FlexGrid.C1FlexGrid gridShortTermInfoExtDevice;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.PictureBox infoIconPictureBox;
        private System.Windows.Forms.RichTextBox subTitleLbl;
        private C1.Win.C1FlexGrid.C1FlexGrid gridAutoEngionStopInfo;
        private System.Windows.Forms.Button btnShow;

        #endregion

#pragma warning disable 108,114
        #region WinForm Designer Generated Code

        /// <summary>
        /// Most layout, text and visibility values are read from this type's resource file, so
        /// culture-specific resources change them. Docking is laid out in reverse of the order the
        /// controls are added, so reordering the Controls.Add calls moves the docked group boxes.
        /// Each SuspendLayout and BeginInit is matched by a ResumeLayout or EndInit at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::Torlalor.INSITE.AutomaticEngineStopInhibitHistory.AESIHView));
            this._aesiHViewPanel = new System.Windows.Forms.Panel();
            this._informationGroupBox = new System.Windows.Forms.GroupBox();
            this.infoIconPictureBox = new System.Windows.Forms.PictureBox();
            this.subTitleLbl = new System.Windows.Forms.RichTextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.instructions = new System.Windows.Forms.RichTextBox();
            this.descLbl = new System.Windows.Forms.Label();
            this._shortTermInfoExtDevice = new System.Windows.Forms.GroupBox();
            this.gridShortTermInfoExtDevice = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._serviceReset = new System.Windows.Forms.GroupBox();
            this.gridServiceReset = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._shortTermInfoEngine = new System.Windows.Forms.GroupBox();
            this.gridShortTermInfoEngine = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._autoEngionStopInfo = new System.Windows.Forms.GroupBox();
            this.gridAutoEngionStopInfo = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._statusGroupBox = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this._aesiHViewPanel.SuspendLayout();
            this._informationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoIconPictureBox)).BeginInit();
            this._shortTermInfoExtDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridShortTermInfoExtDevice)).BeginInit();
            this._serviceReset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridServiceReset)).BeginInit();
            this._shortTermInfoEngine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridShortTermInfoEngine)).BeginInit();
            this._autoEngionStopInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAutoEngionStopInfo)).BeginInit();
            this._statusGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _aesiHViewPanel
            // 
            this._aesiHViewPanel.AccessibleDescription = resources.GetString("_aesiHViewPanel.AccessibleDescription");
            this._aesiHViewPanel.AccessibleName = resources.GetString("_aesiHViewPanel.AccessibleName");
            this._aesiHViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_aesiHViewPanel.Anchor")));
            this._aesiHViewPanel.AutoScroll = ((bool)(resources.GetObject("_aesiHViewPanel.AutoScroll")));
            this._aesiHViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_aesiHViewPanel.AutoScrollMargin")));
            this._aesiHViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_aesiHViewPanel.AutoScrollMinSize")));
            this._aesiHViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_aesiHViewPanel.BackgroundImage")));
            this._aesiHViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._aesiHViewPanel.Controls.Add(this._informationGroupBox);
            this._aesiHViewPanel.Controls.Add(this._shortTermInfoExtDevice);
            this._aesiHViewPanel.Controls.Add(this._serviceReset);
            this._aesiHViewPanel.Controls.Add(this._shortTermInfoEngine);
            this._aesiHViewPanel.Controls.Add(this._autoEngionStopInfo);
            this._aesiHViewPanel.Controls.Add(this._statusGroupBox);
            this._aesiHViewPanel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._aesiHViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._aesiHViewPanel.Enabled = ((bool)(resources.GetObject("_aesiHViewPanel.Enabled")));
            this._aesiHViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("_aesiHViewPanel.Font")));
            this._aesiHViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_aesiHViewPanel.ImeMode")));
            this._aesiHViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("_aesiHViewPanel.Location")));
            this._aesiHViewPanel.Name = "_aesiHViewPanel";
            this._aesiHViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_aesiHViewPanel.RightToLeft")));
            this._aesiHViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("_aesiHViewPanel.Size")));
            this._aesiHViewPanel.TabIndex = ((int)(resources.GetObject("_aesiHViewPanel.TabIndex")));
            this._aesiHViewPanel.Text = resources.GetString("_aesiHViewPanel.Text");
            this._aesiHViewPanel.Visible = ((bool)(resources.GetObject("_aesiHViewPanel.Visible")));
            // 
            // _informationGroupBox
            // 
            this._informationGroupBox.AccessibleDescription = resources.GetString("_informationGroupBox.AccessibleDescription");
            this._informationGroupBox.AccessibleName = resources.GetString("_informationGroupBox.AccessibleName");
            this._informationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_informationGroupBox.Anchor")));
            this._informationGroupBox.BackColor = System.Drawing.Color.White;
            this._informationGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_informationGroupBox.BackgroundImage")));
            this._informationGroupBox.Controls.Add(this.infoIconPictureBox);
            this._informationGroupBox.Controls.Add(this.subTitleLbl);
            this._informationGroupBox.Controls.Add(this.btnHelp);
            this._informationGroupBox.Controls.Add(this.instructions);
            this._informationGroupBox.Controls.Add(this.descLbl);
            this._informationGroupBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._informationGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationGroupBox.Enabled = ((bool)(resources.GetObject("_informationGroupBox.Enabled")));
            this._informationGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_informationGroupBox.Font")));
            this._informationGroupBox.ForeColor = System.Drawing.Color.Black;
            this._informationGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_informationGroupBox.ImeMode")));
            this._informationGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_informationGroupBox.Location")));
            this._informationGroupBox.Name = "_informationGroupBox";
            this._informationGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_informationGroupBox.RightToLeft")));
            this._informationGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_informationGroupBox.Size")));
            this._informationGroupBox.TabIndex = ((int)(resources.GetObject("_informationGroupBox.TabIndex")));
            this._informationGroupBox.TabStop = false;
            this._informationGroupBox.Text = resources.GetString("_informationGroupBox.Text");
            this._informationGroupBox.Visible = ((bool)(resources.GetObject("_informationGroupBox.Visible")));
            // 
            // infoIconPictureBox
            // 
            this.infoIconPictureBox.AccessibleDescription = resources.GetString("infoIconPictureBox.AccessibleDescription");
            this.infoIconPictureBox.AccessibleName = resources.GetString("infoIconPictureBox.AccessibleName");
            this.infoIconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("infoIconPictureBox.Anchor")));
            this.infoIconPictureBox.BackgroundImage = global::Torlalor.INSITE.AutomaticEngineStopInhibitHistory.Properties.Resources.INFORMATION_ICON.ToBitmap(); // The icon is an Icon: the picture takes its bitmap.
            this.infoIconPictureBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.infoIconPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.infoIconPictureBox.Enabled = ((bool)(resources.GetObject("infoIconPictureBox.Enabled")));
            this.infoIconPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("infoIconPictureBox.Font")));
            this.infoIconPictureBox.Image = global::Torlalor.INSITE.AutomaticEngineStopInhibitHistory.Properties.Resources.INFORMATION_ICON.ToBitmap();
            this.infoIconPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("infoIconPictureBox.ImeMode")));
            this.infoIconPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("infoIconPictureBox.Location")));
            this.infoIconPictureBox.Name = "infoIconPictureBox";
            this.infoIconPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("infoIconPictureBox.RightToLeft")));
            this.infoIconPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("infoIconPictureBox.Size")));
            this.infoIconPictureBox.TabIndex = ((int)(resources.GetObject("infoIconPictureBox.TabIndex")));
            this.infoIconPictureBox.TabStop = false;
            this.infoIconPictureBox.Text = resources.GetString("infoIconPictureBox.Text");
            this.infoIconPictureBox.Visible = ((bool)(resources.GetObject("infoIconPictureBox.Visible")));
            // 
            // subTitleLbl
            // 
            this.subTitleLbl.AccessibleDescription = resources.GetString("subTitleLbl.AccessibleDescription");
            this.subTitleLbl.AccessibleName = resources.GetString("subTitleLbl.AccessibleName");
            this.subTitleLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("subTitleLbl.Anchor")));
            this.subTitleLbl.AutoSize = ((bool)(resources.GetObject("subTitleLbl.AutoSize")));
            this.subTitleLbl.BackColor = System.Drawing.Color.White;
            this.subTitleLbl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("subTitleLbl.BackgroundImage")));
            this.subTitleLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.subTitleLbl.Cursor = System.Windows.Forms.Cursors.Default;
            this.subTitleLbl.Enabled = ((bool)(resources.GetObject("subTitleLbl.Enabled")));
            this.subTitleLbl.Font = ((System.Drawing.Font)(resources.GetObject("subTitleLbl.Font")));
            this.subTitleLbl.ForeColor = System.Drawing.Color.Black;
            this.subTitleLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("subTitleLbl.ImeMode")));
            this.subTitleLbl.Location = ((System.Drawing.Point)(resources.GetObject("subTitleLbl.Location")));
            this.subTitleLbl.MaximumSize = ((System.Drawing.Size)(resources.GetObject("subTitleLbl.MaximumSize")));
            this.subTitleLbl.Multiline = ((bool)(resources.GetObject("subTitleLbl.Multiline")));
            this.subTitleLbl.Name = "subTitleLbl";
            this.subTitleLbl.ReadOnly = true;
            this.subTitleLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("subTitleLbl.RightToLeft")));
            this.subTitleLbl.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("subTitleLbl.ScrollBars")));
            this.subTitleLbl.Size = ((System.Drawing.Size)(resources.GetObject("subTitleLbl.Size")));
            this.subTitleLbl.TabIndex = ((int)(resources.GetObject("subTitleLbl.TabIndex")));
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleDescription = resources.GetString("btnHelp.AccessibleDescription");
            this.btnHelp.AccessibleName = resources.GetString("btnHelp.AccessibleName");
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnHelp.Anchor")));
            this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
            this.btnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.BackgroundImage")));
            this.btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHelp.Enabled = ((bool)(resources.GetObject("btnHelp.Enabled")));
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnHelp.Font = ((System.Drawing.Font)(resources.GetObject("btnHelp.Font")));
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.ImageAlign")));
            this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnHelp.ImeMode")));
            this.btnHelp.Location = ((System.Drawing.Point)(resources.GetObject("btnHelp.Location")));
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnHelp.RightToLeft")));
            this.btnHelp.Size = ((System.Drawing.Size)(resources.GetObject("btnHelp.Size")));
            this.btnHelp.TabIndex = ((int)(resources.GetObject("btnHelp.TabIndex")));
            this.btnHelp.Text = resources.GetString("btnHelp.Text");
            this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.TextAlign")));
            this.btnHelp.Visible = ((bool)(resources.GetObject("btnHelp.Visible")));
            // 
            // instructions
            // 
            this.instructions.AccessibleDescription = resources.GetString("instructions.AccessibleDescription");
            this.instructions.AccessibleName = resources.GetString("instructions.AccessibleName");
            this.instructions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("instructions.Anchor")));
            this.instructions.BackColor = System.Drawing.Color.White;
            this.instructions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("instructions.BackgroundImage")));
            this.instructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.instructions.Cursor = System.Windows.Forms.Cursors.Default;
            this.instructions.Enabled = ((bool)(resources.GetObject("instructions.Enabled")));
            this.instructions.Font = ((System.Drawing.Font)(resources.GetObject("instructions.Font")));
            this.instructions.ForeColor = System.Drawing.Color.Black;
            this.instructions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("instructions.ImeMode")));
            this.instructions.Location = ((System.Drawing.Point)(resources.GetObject("instructions.Location")));
            this.instructions.Name = "instructions";
            this.instructions.ReadOnly = true;
            this.instructions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("instructions.RightToLeft")));
            this.instructions.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("instructions.ScrollBars")));
            this.instructions.Size = ((System.Drawing.Size)(resources.GetObject("instructions.Size")));
            this.instructions.TabIndex = ((int)(resources.GetObject("instructions.TabIndex")));
            // 
            // descLbl
            // 
            this.descLbl.AccessibleDescription = resources.GetString("descLbl.AccessibleDescription");
            this.descLbl.AccessibleName = resources.GetString("descLbl.AccessibleName");
            this.descLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("descLbl.Anchor")));
            this.descLbl.AutoSize = ((bool)(resources.GetObject("descLbl.AutoSize")));
            this.descLbl.Cursor = System.Windows.Forms.Cursors.Default;
            this.descLbl.Enabled = ((bool)(resources.GetObject("descLbl.Enabled")));
            this.descLbl.Font = ((System.Drawing.Font)(resources.GetObject("descLbl.Font")));
            this.descLbl.ForeColor = System.Drawing.Color.Black;
            this.descLbl.Image = ((System.Drawing.Image)(resources.GetObject("descLbl.Image")));
            this.descLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("descLbl.ImageAlign")));
            this.descLbl.ImageIndex = ((int)(resources.GetObject("descLbl.ImageIndex")));
            this.descLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("descLbl.ImeMode")));
            this.descLbl.Location = ((System.Drawing.Point)(resources.GetObject("descLbl.Location")));
            this.descLbl.Name = "descLbl";
            this.descLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("descLbl.RightToLeft")));
            this.descLbl.Size = ((System.Drawing.Size)(resources.GetObject("descLbl.Size")));
            this.descLbl.TabIndex = ((int)(resources.GetObject("descLbl.TabIndex")));
            this.descLbl.Text = resources.GetString("descLbl.Text");
            this.descLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("descLbl.TextAlign")));
            // 
            // _shortTermInfoExtDevice
            // 
            this._shortTermInfoExtDevice.AccessibleDescription = resources.GetString("_shortTermInfoExtDevice.AccessibleDescription");
            this._shortTermInfoExtDevice.AccessibleName = resources.GetString("_shortTermInfoExtDevice.AccessibleName");
            this._shortTermInfoExtDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_shortTermInfoExtDevice.Anchor")));
            this._shortTermInfoExtDevice.BackColor = System.Drawing.Color.White;
            this._shortTermInfoExtDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_shortTermInfoExtDevice.BackgroundImage")));
            this._shortTermInfoExtDevice.Controls.Add(this.gridShortTermInfoExtDevice);
            this._shortTermInfoExtDevice.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._shortTermInfoExtDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this._shortTermInfoExtDevice.Enabled = ((bool)(resources.GetObject("_shortTermInfoExtDevice.Enabled")));
            this._shortTermInfoExtDevice.Font = ((System.Drawing.Font)(resources.GetObject("_shortTermInfoExtDevice.Font")));
            this._shortTermInfoExtDevice.ForeColor = System.Drawing.Color.Black;
            this._shortTermInfoExtDevice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_shortTermInfoExtDevice.ImeMode")));
            this._shortTermInfoExtDevice.Location = ((System.Drawing.Point)(resources.GetObject("_shortTermInfoExtDevice.Location")));
            this._shortTermInfoExtDevice.Name = "_shortTermInfoExtDevice";
            this._shortTermInfoExtDevice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_shortTermInfoExtDevice.RightToLeft")));
            this._shortTermInfoExtDevice.Size = ((System.Drawing.Size)(resources.GetObject("_shortTermInfoExtDevice.Size")));
            this._shortTermInfoExtDevice.TabIndex = ((int)(resources.GetObject("_shortTermInfoExtDevice.TabIndex")));
            this._shortTermInfoExtDevice.TabStop = false;
            this._shortTermInfoExtDevice.Text = resources.GetString("_shortTermInfoExtDevice.Text");
            this._shortTermInfoExtDevice.Visible = ((bool)(resources.GetObject("_shortTermInfoExtDevice.Visible")));
            // 
            // gridShortTermInfoExtDevice
            // 
            this.gridShortTermInfoExtDevice.AccessibleDescription = resources.GetString("gridShortTermInfoExtDevice.AccessibleDescription");
            this.gridShortTermInfoExtDevice.AccessibleName = resources.GetString("gridShortTermInfoExtDevice.AccessibleName");
            this.gridShortTermInfoExtDevice.AllowAddNew = false;
            this.gridShortTermInfoExtDevice.AllowDelete = false;
            this.gridShortTermInfoExtDevice.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridShortTermInfoExtDevice.AllowEditing = false;
            this.gridShortTermInfoExtDevice.AllowFiltering = false;
            this.gridShortTermInfoExtDevice.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridShortTermInfoExtDevice.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridShortTermInfoExtDevice.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridShortTermInfoExtDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridShortTermInfoExtDevice.Anchor")));
            this.gridShortTermInfoExtDevice.AutoClipboard = false;
            this.gridShortTermInfoExtDevice.AutoResize = false;
            this.gridShortTermInfoExtDevice.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.None;
            this.gridShortTermInfoExtDevice.BackColor = System.Drawing.Color.White;
            this.gridShortTermInfoExtDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridShortTermInfoExtDevice.BackgroundImage")));
            this.gridShortTermInfoExtDevice.ColumnInfo = "111,2,1,0,0,100,Columns:0{Width:43;}\t1{Width:60;}";
            this.gridShortTermInfoExtDevice.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridShortTermInfoExtDevice.EditMask = null;
            this.gridShortTermInfoExtDevice.Enabled = ((bool)(resources.GetObject("gridShortTermInfoExtDevice.Enabled")));
            this.gridShortTermInfoExtDevice.ExtendLastCol = true;
            this.gridShortTermInfoExtDevice.Font = ((System.Drawing.Font)(resources.GetObject("gridShortTermInfoExtDevice.Font")));
            this.gridShortTermInfoExtDevice.ForeColor = System.Drawing.Color.Black;
            this.gridShortTermInfoExtDevice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridShortTermInfoExtDevice.ImeMode")));
            this.gridShortTermInfoExtDevice.Location = ((System.Drawing.Point)(resources.GetObject("gridShortTermInfoExtDevice.Location")));
            this.gridShortTermInfoExtDevice.Name = "gridShortTermInfoExtDevice";
            this.gridShortTermInfoExtDevice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridShortTermInfoExtDevice.RightToLeft")));
            this.gridShortTermInfoExtDevice.Rows.DefaultSize = 17;
            this.gridShortTermInfoExtDevice.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridShortTermInfoExtDevice.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridShortTermInfoExtDevice.ShowSort = false;
            this.gridShortTermInfoExtDevice.Size = ((System.Drawing.Size)(resources.GetObject("gridShortTermInfoExtDevice.Size")));
            this.gridShortTermInfoExtDevice.StyleInfo = resources.GetString("gridShortTermInfoExtDevice.StyleInfo");
            this.gridShortTermInfoExtDevice.TabIndex = ((int)(resources.GetObject("gridShortTermInfoExtDevice.TabIndex")));
            this.gridShortTermInfoExtDevice.TreeColor = System.Drawing.Color.DarkGray;
            this.gridShortTermInfoExtDevice.UserResizing = C1.Win.C1FlexGrid.UserResizingEnum.None;
            // 
            // _serviceReset
            // 
            this._serviceReset.AccessibleDescription = resources.GetString("_serviceReset.AccessibleDescription");
            this._serviceReset.AccessibleName = resources.GetString("_serviceReset.AccessibleName");
            this._serviceReset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_serviceReset.Anchor")));
            this._serviceReset.BackColor = System.Drawing.Color.White;
            this._serviceReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_serviceReset.BackgroundImage")));
            this._serviceReset.Controls.Add(this.gridServiceReset);
            this._serviceReset.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._serviceReset.Dock = System.Windows.Forms.DockStyle.Top;
            this._serviceReset.Enabled = ((bool)(resources.GetObject("_serviceReset.Enabled")));
            this._serviceReset.Font = ((System.Drawing.Font)(resources.GetObject("_serviceReset.Font")));
            this._serviceReset.ForeColor = System.Drawing.Color.Black;
            this._serviceReset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_serviceReset.ImeMode")));
            this._serviceReset.Location = ((System.Drawing.Point)(resources.GetObject("_serviceReset.Location")));
            this._serviceReset.Name = "_serviceReset";
            this._serviceReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_serviceReset.RightToLeft")));
            this._serviceReset.Size = ((System.Drawing.Size)(resources.GetObject("_serviceReset.Size")));
            this._serviceReset.TabIndex = ((int)(resources.GetObject("_serviceReset.TabIndex")));
            this._serviceReset.TabStop = false;
            this._serviceReset.Text = resources.GetString("_serviceReset.Text");
            this._serviceReset.Visible = ((bool)(resources.GetObject("_serviceReset.Visible")));
            // 
            // gridServiceReset
            // 
            this.gridServiceReset.AccessibleDescription = resources.GetString("gridServiceReset.AccessibleDescription");
            this.gridServiceReset.AccessibleName = resources.GetString("gridServiceReset.AccessibleName");
            this.gridServiceReset.AllowAddNew = false;
            this.gridServiceReset.AllowDelete = false;
            this.gridServiceReset.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridServiceReset.AllowEditing = false;
            this.gridServiceReset.AllowFiltering = false;
            this.gridServiceReset.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridServiceReset.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridServiceReset.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridServiceReset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridServiceReset.Anchor")));
            this.gridServiceReset.AutoClipboard = false;
            this.gridServiceReset.AutoResize = false;
            this.gridServiceReset.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.None;
            this.gridServiceReset.BackColor = System.Drawing.Color.White;
            this.gridServiceReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridServiceReset.BackgroundImage")));
            this.gridServiceReset.ColumnInfo = "120,2,1,0,0,100,Columns:0{Width:43;}\t1{Width:60;}";
            this.gridServiceReset.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridServiceReset.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridServiceReset.EditMask = null;
            this.gridServiceReset.Enabled = ((bool)(resources.GetObject("gridServiceReset.Enabled")));
            this.gridServiceReset.ExtendLastCol = true;
            this.gridServiceReset.Font = ((System.Drawing.Font)(resources.GetObject("gridServiceReset.Font")));
            this.gridServiceReset.ForeColor = System.Drawing.Color.Black;
            this.gridServiceReset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridServiceReset.ImeMode")));
            this.gridServiceReset.Location = ((System.Drawing.Point)(resources.GetObject("gridServiceReset.Location")));
            this.gridServiceReset.Name = "gridServiceReset";
            this.gridServiceReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridServiceReset.RightToLeft")));
            this.gridServiceReset.Rows.DefaultSize = 17;
            this.gridServiceReset.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.gridServiceReset.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridServiceReset.ShowSort = false;
            this.gridServiceReset.Size = ((System.Drawing.Size)(resources.GetObject("gridServiceReset.Size")));
            this.gridServiceReset.StyleInfo = resources.GetString("gridServiceReset.StyleInfo");
            this.gridServiceReset.TabIndex = ((int)(resources.GetObject("gridServiceReset.TabIndex")));
            this.gridServiceReset.TreeColor = System.Drawing.Color.DarkGray;
            this.gridServiceReset.UserResizing = C1.Win.C1FlexGrid.UserResizingEnum.None;
            // 
            // _shortTermInfoEngine
            // 
            this._shortTermInfoEngine.AccessibleDescription = resources.GetString("_shortTermInfoEngine.AccessibleDescription");
            this._shortTermInfoEngine.AccessibleName = resources.GetString("_shortTermInfoEngine.AccessibleName");
            this._shortTermInfoEngine.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_shortTermInfoEngine.Anchor")));
            this._shortTermInfoEngine.BackColor = System.Drawing.Color.White;
            this._shortTermInfoEngine.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_shortTermInfoEngine.BackgroundImage")));
            this._shortTermInfoEngine.Controls.Add(this.gridShortTermInfoEngine);
            this._shortTermInfoEngine.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._shortTermInfoEngine.Dock = System.Windows.Forms.DockStyle.Top;
            this._shortTermInfoEngine.Enabled = ((bool)(resources.GetObject("_shortTermInfoEngine.Enabled")));
            this._shortTermInfoEngine.Font = ((System.Drawing.Font)(resources.GetObject("_shortTermInfoEngine.Font")));
            this._shortTermInfoEngine.ForeColor = System.Drawing.Color.Black;
            this._shortTermInfoEngine.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_shortTermInfoEngine.ImeMode")));
            this._shortTermInfoEngine.Location = ((System.Drawing.Point)(resources.GetObject("_shortTermInfoEngine.Location")));
            this._shortTermInfoEngine.Name = "_shortTermInfoEngine";
            this._shortTermInfoEngine.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_shortTermInfoEngine.RightToLeft")));
            this._shortTermInfoEngine.Size = ((System.Drawing.Size)(resources.GetObject("_shortTermInfoEngine.Size")));
            this._shortTermInfoEngine.TabIndex = ((int)(resources.GetObject("_shortTermInfoEngine.TabIndex")));
            this._shortTermInfoEngine.TabStop = false;
            this._shortTermInfoEngine.Text = resources.GetString("_shortTermInfoEngine.Text");
            this._shortTermInfoEngine.Visible = ((bool)(resources.GetObject("_shortTermInfoEngine.Visible")));
            // 
            // gridShortTermInfoEngine
            // 
            this.gridShortTermInfoEngine.AccessibleDescription = resources.GetString("gridShortTermInfoEngine.AccessibleDescription");
            this.gridShortTermInfoEngine.AccessibleName = resources.GetString("gridShortTermInfoEngine.AccessibleName");
            this.gridShortTermInfoEngine.AllowAddNew = false;
            this.gridShortTermInfoEngine.AllowDelete = false;
            this.gridShortTermInfoEngine.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridShortTermInfoEngine.AllowEditing = false;
            this.gridShortTermInfoEngine.AllowFiltering = false;
            this.gridShortTermInfoEngine.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridShortTermInfoEngine.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridShortTermInfoEngine.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridShortTermInfoEngine.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridShortTermInfoEngine.Anchor")));
            this.gridShortTermInfoEngine.AutoClipboard = false;
            this.gridShortTermInfoEngine.AutoResize = false;
            this.gridShortTermInfoEngine.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.None;
            this.gridShortTermInfoEngine.BackColor = System.Drawing.Color.White;
            this.gridShortTermInfoEngine.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridShortTermInfoEngine.BackgroundImage")));
            this.gridShortTermInfoEngine.ColumnInfo = "120,2,0,0,0,100,Columns:0{Width:43;Name:\"EngineDataParameter\";}\t" +
"1{Width:60;}";
            this.gridShortTermInfoEngine.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridShortTermInfoEngine.EditMask = null;
            this.gridShortTermInfoEngine.Enabled = ((bool)(resources.GetObject("gridShortTermInfoEngine.Enabled")));
            this.gridShortTermInfoEngine.ExtendLastCol = true;
            this.gridShortTermInfoEngine.Font = ((System.Drawing.Font)(resources.GetObject("gridShortTermInfoEngine.Font")));
            this.gridShortTermInfoEngine.ForeColor = System.Drawing.Color.Black;
            this.gridShortTermInfoEngine.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridShortTermInfoEngine.ImeMode")));
            this.gridShortTermInfoEngine.Location = ((System.Drawing.Point)(resources.GetObject("gridShortTermInfoEngine.Location")));
            this.gridShortTermInfoEngine.Name = "gridShortTermInfoEngine";
            this.gridShortTermInfoEngine.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridShortTermInfoEngine.RightToLeft")));
            this.gridShortTermInfoEngine.Rows.DefaultSize = 17;
            this.gridShortTermInfoEngine.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridShortTermInfoEngine.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridShortTermInfoEngine.ShowSort = false;
            this.gridShortTermInfoEngine.Size = ((System.Drawing.Size)(resources.GetObject("gridShortTermInfoEngine.Size")));
            this.gridShortTermInfoEngine.StyleInfo = resources.GetString("gridShortTermInfoEngine.StyleInfo");
            this.gridShortTermInfoEngine.TabIndex = ((int)(resources.GetObject("gridShortTermInfoEngine.TabIndex")));
            this.gridShortTermInfoEngine.TreeColor = System.Drawing.Color.DarkGray;
            this.gridShortTermInfoEngine.UserResizing = C1.Win.C1FlexGrid.UserResizingEnum.None;
            // 
            // _autoEngionStopInfo
            // 
            this._autoEngionStopInfo.AccessibleDescription = resources.GetString("_autoEngionStopInfo.AccessibleDescription");
            this._autoEngionStopInfo.AccessibleName = resources.GetString("_autoEngionStopInfo.AccessibleName");
            this._autoEngionStopInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_autoEngionStopInfo.Anchor")));
            this._autoEngionStopInfo.BackColor = System.Drawing.Color.White;
            this._autoEngionStopInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_autoEngionStopInfo.BackgroundImage")));
            this._autoEngionStopInfo.Controls.Add(this.gridAutoEngionStopInfo);
            this._autoEngionStopInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._autoEngionStopInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._autoEngionStopInfo.Enabled = ((bool)(resources.GetObject("_autoEngionStopInfo.Enabled")));
            this._autoEngionStopInfo.Font = ((System.Drawing.Font)(resources.GetObject("_autoEngionStopInfo.Font")));
            this._autoEngionStopInfo.ForeColor = System.Drawing.Color.Black;
            this._autoEngionStopInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_autoEngionStopInfo.ImeMode")));
            this._autoEngionStopInfo.Location = ((System.Drawing.Point)(resources.GetObject("_autoEngionStopInfo.Location")));
            this._autoEngionStopInfo.Name = "_autoEngionStopInfo";
            this._autoEngionStopInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_autoEngionStopInfo.RightToLeft")));
            this._autoEngionStopInfo.Size = ((System.Drawing.Size)(resources.GetObject("_autoEngionStopInfo.Size")));
            this._autoEngionStopInfo.TabIndex = ((int)(resources.GetObject("_autoEngionStopInfo.TabIndex")));
            this._autoEngionStopInfo.TabStop = false;
            this._autoEngionStopInfo.Text = resources.GetString("_autoEngionStopInfo.Text");
            this._autoEngionStopInfo.Visible = ((bool)(resources.GetObject("_autoEngionStopInfo.Visible")));
            // 
            // gridAutoEngionStopInfo
            // 
            this.gridAutoEngionStopInfo.AccessibleDescription = resources.GetString("gridAutoEngionStopInfo.AccessibleDescription");
            this.gridAutoEngionStopInfo.AccessibleName = resources.GetString("gridAutoEngionStopInfo.AccessibleName");
            this.gridAutoEngionStopInfo.AllowAddNew = false;
            this.gridAutoEngionStopInfo.AllowDelete = false;
            this.gridAutoEngionStopInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridAutoEngionStopInfo.AllowEditing = false;
            this.gridAutoEngionStopInfo.AllowFiltering = false;
            this.gridAutoEngionStopInfo.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridAutoEngionStopInfo.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridAutoEngionStopInfo.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridAutoEngionStopInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridAutoEngionStopInfo.Anchor")));
            this.gridAutoEngionStopInfo.AutoClipboard = false;
            this.gridAutoEngionStopInfo.AutoResize = false;
            this.gridAutoEngionStopInfo.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.None;
            this.gridAutoEngionStopInfo.BackColor = System.Drawing.Color.White;
            this.gridAutoEngionStopInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridAutoEngionStopInfo.BackgroundImage")));
            this.gridAutoEngionStopInfo.ColumnInfo = "120,0,1,0,0,100,Columns:0{Width:43;}\t1{Width:60;}\t2{Width:45;}\t3{Width:302;}";
            this.gridAutoEngionStopInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridAutoEngionStopInfo.EditMask = null;
            this.gridAutoEngionStopInfo.Enabled = ((bool)(resources.GetObject("gridAutoEngionStopInfo.Enabled")));
            this.gridAutoEngionStopInfo.ExtendLastCol = true;
            this.gridAutoEngionStopInfo.Font = ((System.Drawing.Font)(resources.GetObject("gridAutoEngionStopInfo.Font")));
            this.gridAutoEngionStopInfo.ForeColor = System.Drawing.Color.Black;
            this.gridAutoEngionStopInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridAutoEngionStopInfo.ImeMode")));
            this.gridAutoEngionStopInfo.Location = ((System.Drawing.Point)(resources.GetObject("gridAutoEngionStopInfo.Location")));
            this.gridAutoEngionStopInfo.Name = "gridAutoEngionStopInfo";
            this.gridAutoEngionStopInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridAutoEngionStopInfo.RightToLeft")));
            this.gridAutoEngionStopInfo.Rows.DefaultSize = 17;
            this.gridAutoEngionStopInfo.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridAutoEngionStopInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridAutoEngionStopInfo.ShowSort = false;
            this.gridAutoEngionStopInfo.Size = ((System.Drawing.Size)(resources.GetObject("gridAutoEngionStopInfo.Size")));
            this.gridAutoEngionStopInfo.TabIndex = ((int)(resources.GetObject("gridAutoEngionStopInfo.TabIndex")));
            this.gridAutoEngionStopInfo.TreeColor = System.Drawing.Color.DarkGray;
            this.gridAutoEngionStopInfo.UserResizing = C1.Win.C1FlexGrid.UserResizingEnum.None;
            // 
            // _statusGroupBox
            // 
            this._statusGroupBox.AccessibleDescription = resources.GetString("_statusGroupBox.AccessibleDescription");
            this._statusGroupBox.AccessibleName = resources.GetString("_statusGroupBox.AccessibleName");
            this._statusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_statusGroupBox.Anchor")));
            this._statusGroupBox.BackColor = System.Drawing.Color.White;
            this._statusGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_statusGroupBox.BackgroundImage")));
            this._statusGroupBox.Controls.Add(this.btnReset);
            this._statusGroupBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._statusGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._statusGroupBox.Enabled = ((bool)(resources.GetObject("_statusGroupBox.Enabled")));
            this._statusGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_statusGroupBox.Font")));
            this._statusGroupBox.ForeColor = System.Drawing.Color.Black;
            this._statusGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_statusGroupBox.ImeMode")));
            this._statusGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_statusGroupBox.Location")));
            this._statusGroupBox.Name = "_statusGroupBox";
            this._statusGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_statusGroupBox.RightToLeft")));
            this._statusGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_statusGroupBox.Size")));
            this._statusGroupBox.TabIndex = ((int)(resources.GetObject("_statusGroupBox.TabIndex")));
            this._statusGroupBox.TabStop = false;
            this._statusGroupBox.Text = resources.GetString("_statusGroupBox.Text");
            this._statusGroupBox.Visible = ((bool)(resources.GetObject("_statusGroupBox.Visible")));
            // 
            // btnReset
            // 
            this.btnReset.AccessibleDescription = resources.GetString("btnReset.AccessibleDescription");
            this.btnReset.AccessibleName = resources.GetString("btnReset.AccessibleName");
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnReset.Anchor")));
            this.btnReset.BackColor = System.Drawing.SystemColors.Control;
            this.btnReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReset.BackgroundImage")));
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset.Enabled = ((bool)(resources.GetObject("btnReset.Enabled")));
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnReset.Font = ((System.Drawing.Font)(resources.GetObject("btnReset.Font")));
            this.btnReset.Image = ((System.Drawing.Image)(resources.GetObject("btnReset.Image")));
            this.btnReset.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnReset.ImageAlign")));
            this.btnReset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnReset.ImeMode")));
            this.btnReset.Location = ((System.Drawing.Point)(resources.GetObject("btnReset.Location")));
            this.btnReset.Name = "btnReset";
            this.btnReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnReset.RightToLeft")));
            this.btnReset.Size = ((System.Drawing.Size)(resources.GetObject("btnReset.Size")));
            this.btnReset.TabIndex = ((int)(resources.GetObject("btnReset.TabIndex")));
            this.btnReset.Text = resources.GetString("btnReset.Text");
            this.btnReset.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnReset.TextAlign")));
            this.btnReset.Visible = ((bool)(resources.GetObject("btnReset.Visible")));
            // 
            // AESIHView
            // 
            this.CausesValidation = false;
            this.Controls.Add(this._aesiHViewPanel);
            this.Name = "AESIHView";
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this._aesiHViewPanel.ResumeLayout(false);
            this._aesiHViewPanel.PerformLayout();
            this._informationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoIconPictureBox)).EndInit();
            this._shortTermInfoExtDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridShortTermInfoExtDevice)).EndInit();
            this._serviceReset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridServiceReset)).EndInit();
            this._shortTermInfoEngine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridShortTermInfoEngine)).EndInit();
            this._autoEngionStopInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAutoEngionStopInfo)).EndInit();
            this._statusGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
