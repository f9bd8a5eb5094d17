using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using C1.Win.C1FlexGrid;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  #region Public Interfaces

  [ComVisible(true)]
  [ProgId("Torlalor.AFTSCRSystemHealthMonitorView.1")]
  [Guid("6EA46992-C3ED-458F-ACB6-79D741E01EE4")]
  [ClassInterface(ClassInterfaceType.None)]
  [DesignerCategory("Form")]
  public sealed partial class FeatureView : ECMPropertyPage, Torlalor.INSITE.AFTSCRSystemHealthMonitor.IFeatureView, IHelpInformation
  {
    #region Private Attributes

    private System.ComponentModel.IContainer components = null;

    private IFeaturePresenter mPresenter;

    private IErrorDisplay mErrorDisplay;

    private IContextSensitiveHelpProvider mHelpProvider;

    private ILocalizedStringProvider mLocalizer;

    private CustomPanel panel = null;

    private System.Windows.Forms.PictureBox picTitle;

    private System.Windows.Forms.GroupBox monitorStatusGroupBox;

    private Button helpButton;

    private RichTextBox statusBlockRichTextBox;

    private Label monitorStatusTitle;

    private Button resetMonitorButton;

    private GroupBox monitorGroupBox;

    private GroupBox monitorProcessGroupBox;

    private RichTextBox processStatusRichTextBox;

    private C1FlexGrid monitorC1FlexGrid;

    private PictureBox picPage;

    #endregion // Private Attributes

    #region Events

    public event Action OnLoadUIPage;

    public event Action OnUnload;

    public event Action<IFeatureModel> SetModel;

    public event Action<string, IErrorDisplay, object> OnInit;

    public event Action OnStartFeature;

    public event Action OnStopFeature;

    public event Action OnResetParameters;

    #endregion // Events

    #region Constructor

    public FeatureView()
      : base()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();

      // The presenter handles this page's events from now on.
      mPresenter = new FeaturePresenter(this);
    }

    #endregion // Constructor

    #region ECMPropertyPage Implementation

    /// <summary>
    /// Used to drive feature specific logic after the interface has been initialized.
    /// All initialization logic for the feature should occur here instead of using the
    /// Load method
    /// </summary>
    /// <param name="regKeyPath">The path to the feature specific settings in the registry.</param>
    protected override void Init(string regKeyPath)
    {
      // drive feature specific initialization code.
      // this method is called just prior to the OnLoadUIPage event
      mErrorDisplay = errorDisplay;
      OnInit(regKeyPath, mErrorDisplay, Engine);
    }

    protected override void SetHelper(object pUnkHelper)
    {
      ICustomHelpProvider helpProvider = (ICustomHelpProvider)pUnkHelper;
      Resolver.Register(typeof(IContextSensitiveHelpProvider), (object)helpProvider);

      #region Verify provided help provider.
#if (DEBUG)
      SpecialFeaturesUtils.VerifyHelpProvider(helpProvider, typeof(IHelpInformation), typeof(IContextSensitiveHelpProvider));
#endif
#endregion // Verify provided help provider.

      // The helper is the feature's model too.
      SetModel(GetDocument<IFeatureModel>(pUnkHelper));
    }

    /// <summary>
    /// The kernel the host gave the page.
    /// </summary>
    private object Engine
    {
      get { return Kernel; }
    }

    #endregion // ECMPropertyPage Implementation

    #region IHelpInformation implimentation
    /// <summary>
    /// Called by IContextSensitiveHelpProvider to collect the features help GUID.  Must be implimented for
    /// the feature help to work.
    /// </summary>
    Guid Torlalor.INSITE.CNL.Help.IHelpInformation.GUID
    {
      get
      {
        return new Guid();
      }
    }
    #endregion // IHelpInformation Implementation

    #region Flex Grid Events

    private void OnGridPaint(object sender, EventArgs e)
    {
      PaintGridNotch();

    }

    private void OnGridScroll(object sender, EventArgs e)
    {
      PaintGridNotch();
    }

    /// <summary>
    /// Clears the grid's notch, the top-left cell where the header row meets the fixed column, to
    /// the grid's background, after the grid has drawn itself.
    /// </summary>
    private void PaintGridNotch()
    {
      using (Graphics graphics = this.monitorC1FlexGrid.CreateGraphics())
      using (Brush brush = new SolidBrush(this.monitorC1FlexGrid.BackColor))
      {
        graphics.FillRectangle(brush, 0, 0, this.monitorC1FlexGrid.Cols[0].Width, this.monitorC1FlexGrid.Rows.DefaultSize);
      }
    }
    #endregion Flex Grid Events

    #region IFeatureView Implimentation

    /// <summary>
    /// Sets the title that will appear in the help button
    /// </summary>
    /// <param name="helpButtonText">This is the text that will appear on the help button</param>
    /// <param name="resetButtonText">This is the text that will appear on the reset button</param>
    public void SetButtonText(string helpButtonText, string resetButtonText)
    {
      this.helpButton.Visible = true;
      this.helpButton.Text = helpButtonText;

      this.resetMonitorButton.Visible = true;
      this.resetMonitorButton.Text = resetButtonText;
    }

    /// <summary>
    /// Sets the title that will be at the top of the view
    /// </summary>
    /// <param name="title">This is the string that will be set as the title</param>
    public void SetTitle(string title)
    {
      this.monitorStatusTitle.Text = title;
    }

    /// <summary>
    /// Sets the subtitle that will appear under the monitors table header
    /// </summary>
    /// <param name="subTitle">This is the string that will be set as the subtitle</param>
    public void SetSubtitle(string subTitle)
    {
      this.statusBlockRichTextBox.Text = subTitle;
    }

    /// <summary>
    /// Sets the header title for the group box that contains the monitor status and monitor grid
    /// </summary>
    /// <param name="statusHeader">The string that will be set as the header for the monitor status group box</param>
    /// <param name="monitorsHeader">The string that will be set as the header for the monitor grid group box</param>
    public void SetGroupBoxHeader(string statusHeader, string monitorsHeader)
    {
      this.monitorStatusGroupBox.Text = statusHeader;
      this.monitorProcessGroupBox.Text = monitorsHeader;
    }

    /// <summary>
    /// Sets the header title for the monitor grid
    /// </summary>
    /// <param name="monitorHeaderGridName">The header for the first column in the monitor grid</param>
    /// <param name="monitorHeaderGridValue">The header for the second column in the monitor grid</param>
    /// <param name="monitorHeaderGridUnits">The header for the third column in the monitor grid</param>
    public void SetUpGridHeader(string monitorHeaderGridName, string monitorHeaderGridValue, string monitorHeaderGridUnits)
    {
      this.monitorC1FlexGrid[0, 1] = monitorHeaderGridName;
      this.monitorC1FlexGrid[0, 2] = monitorHeaderGridValue;
      this.monitorC1FlexGrid[0, 3] = monitorHeaderGridUnits;
    }

    /// <summary>
    /// Change the state of the reset button.  If the state is true then it will be enabled.  If the state is false then it will be disabled.
    /// </summary>
    /// <param name="state"></param>
    public void ChangeStateOfResetButton(bool state)
    {
      this.resetMonitorButton.Enabled = state;
    }

    /// <summary>
    /// Updates one monitor row in the monitor grid
    /// </summary>
    /// <param name="row">This is what row of the monitor grid that will be updated</param>
    /// <param name="displayName">This is the display name of the monitor that will be set in the monitor grid</param>
    /// <param name="unit">This is the unit of the monitor that will be set in the monitor grid</param>
    public void UpdateMonitorGrid(int row, string displayName, string unit)
    {
      this.monitorC1FlexGrid[row, 1] = displayName;
      this.monitorC1FlexGrid[row, 3] = unit;
    }

    /// <summary>
    /// Displays the status to the view
    /// </summary>
    /// <param name="status">The string whome will be the status</param>
    public void UpdateStatusArea(string status)
    {
      this.processStatusRichTextBox.Text = status;
    }

    /// <summary>
    /// Updates one monitor's value in the monitor grid
    /// </summary>
    /// <param name="row">This is the row where the monitor's value will be updated</param>
    /// <param name="value">This is the value that will be set in the monitor grid</param>
    public void UpdateMonitorGridParameterValue(int row, string value)
    {
      this.monitorC1FlexGrid[row, 2] = value;
    }

    /// <summary>
    /// Sets the row count for the monitor grid
    /// </summary>
    /// <param name="rowCount">The amount of rows in the monitor grid</param>
    public void SetMonitorGridRowCount(int rowCount)
    {
      this.monitorC1FlexGrid.Rows.Count = rowCount;
    }
    #endregion IFeatureView Implimentation

    #region Protected Methods

    protected override void UnLoad()
    {
      // driver code and any cleanup logic for the feature should occur here
      // instead of using the Unload method.
      this.OnStopFeature();

      this.OnResetParameters();
      OnUnload();

    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      panel.Width = Width;
      panel.Height = Height;
    }
    #endregion // Protected Methods

    #region Event Handlers
    private void OnPanelLoadUIPage(object sender, EventArgs e)
    {
      this.OnLoadUIPage();
    }

    private void OnResetMonitorButtonClick(object sender, EventArgs e)
    {
      this.OnStartFeature();
    }
    #endregion //Event Handlers

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Generated Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FeatureView));
      this.components = new System.ComponentModel.Container();
      this.panel = new Torlalor.INSITE.CNL.SpecialFeatures.CustomPanel();
      this.monitorProcessGroupBox = new System.Windows.Forms.GroupBox();
      this.monitorC1FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.monitorGroupBox = new System.Windows.Forms.GroupBox();
      this.monitorStatusGroupBox = new System.Windows.Forms.GroupBox();
      this.statusBlockRichTextBox = new System.Windows.Forms.RichTextBox();
      this.processStatusRichTextBox = new System.Windows.Forms.RichTextBox();
      this.helpButton = new System.Windows.Forms.Button();
      this.monitorStatusTitle = new System.Windows.Forms.Label();
      this.resetMonitorButton = new System.Windows.Forms.Button();
      this.picTitle = new System.Windows.Forms.PictureBox();
      this.picPage = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.monitorC1FlexGrid)).BeginInit();

      //
      // panel Prop
      //
      this.panel.AutoScroll = true;
      this.panel.BackColor = System.Drawing.SystemColors.Window;
      this.panel.Controls.Add(this.picTitle);
      this.panel.Controls.Add(this.picPage);
      this.panel.Controls.Add(this.monitorStatusGroupBox);
      this.panel.Controls.Add(this.monitorProcessGroupBox);
      this.panel.Controls.Add(this.monitorGroupBox);
      this.panel.Location = new System.Drawing.Point(8, 6);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(588, 642);
      this.panel.TabIndex = 0;
      this.panel.Visible = true;
      this.panel.OnLoadUIPage += OnPanelLoadUIPage;
      //
      //Monitor Process GroupBox Prop
      //
      this.monitorProcessGroupBox.Controls.Add(this.monitorC1FlexGrid);
      this.monitorProcessGroupBox.Location = new System.Drawing.Point(15, 198);
      this.monitorProcessGroupBox.Name = "monitor process Group Box";
      this.monitorProcessGroupBox.Size = new System.Drawing.Size(559, 430);
      this.monitorProcessGroupBox.TabIndex = 3;
      this.monitorProcessGroupBox.TabStop = false;
      this.monitorProcessGroupBox.Text = "Monitor Process";
      //
      //Monitor Grid Prop
      //
      this.monitorC1FlexGrid.AllowEditing = false;
      this.monitorC1FlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
      this.monitorC1FlexGrid.BackColor = System.Drawing.SystemColors.Window;
      this.monitorC1FlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
      this.monitorC1FlexGrid.Cols.Count = 4;
      this.monitorC1FlexGrid.Location = new System.Drawing.Point(15, 31);
      this.monitorC1FlexGrid.Size = new System.Drawing.Size(529, 385);
      this.monitorC1FlexGrid.ExtendLastCol = false;
      this.monitorC1FlexGrid.ShowErrors = true;
      this.monitorC1FlexGrid.ShowSort = false;

      this.monitorC1FlexGrid.Name = "monitorGrid";
      this.monitorC1FlexGrid.Rows.DefaultSize = 19;
      this.monitorC1FlexGrid.Cols.DefaultSize = 136;
      this.monitorC1FlexGrid.Cols[2].Width = 92;

      ((System.ComponentModel.ISupportInitialize)(this.monitorC1FlexGrid)).EndInit();

      //
      // monitorGroupBox Prop
      //
      this.monitorGroupBox.Location = new System.Drawing.Point(15, 149);
      this.monitorGroupBox.Name = "monitorGroupBox";
      this.monitorGroupBox.Size = new System.Drawing.Size(559, 489);
      this.monitorGroupBox.TabIndex = 4;
      this.monitorGroupBox.TabStop = false;
      this.monitorGroupBox.Text = "Monitors";
      //
      // monitorStatusGroupBox Prop
      //
      this.monitorStatusGroupBox.Controls.Add(this.helpButton);
      this.monitorStatusGroupBox.Controls.Add(this.statusBlockRichTextBox);
      this.monitorStatusGroupBox.Controls.Add(this.monitorStatusTitle);
      this.monitorStatusGroupBox.Controls.Add(this.resetMonitorButton);
      this.monitorStatusGroupBox.Controls.Add(this.processStatusRichTextBox);
      this.monitorStatusGroupBox.Location = new System.Drawing.Point(15, 93);
      this.monitorStatusGroupBox.Name = "monitorStatusGroupBox";
      this.monitorStatusGroupBox.Size = new System.Drawing.Size(559, 145);
      this.monitorStatusGroupBox.TabIndex = 3;
      this.monitorStatusGroupBox.TabStop = false;
      this.monitorStatusGroupBox.Text = "Monitor Status";
      //
      // statusBlockRichTextBox Prop
      //
      this.statusBlockRichTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
      this.statusBlockRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.statusBlockRichTextBox.Location = new System.Drawing.Point(15, 45);
      this.statusBlockRichTextBox.Name = "statusBlockRichTextBox";
      this.statusBlockRichTextBox.ReadOnly = true;
      this.statusBlockRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.statusBlockRichTextBox.Size = new System.Drawing.Size(125, 20);
      this.statusBlockRichTextBox.TabIndex = 1;
      this.statusBlockRichTextBox.Text = "";
      //
      // processStatusRichTextBox Prop
      //
      this.processStatusRichTextBox.Location = new System.Drawing.Point(156, 51);
      this.processStatusRichTextBox.Name = "processStatusRichTextBox";
      this.processStatusRichTextBox.ReadOnly = true;
      this.processStatusRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      this.processStatusRichTextBox.Size = new System.Drawing.Size(287, 90);
      this.processStatusRichTextBox.TabIndex = 4;
      this.processStatusRichTextBox.TabStop = false;
      this.processStatusRichTextBox.Text = "";
      //
      // helpButton Prop
      //
      this.helpButton.Location = new System.Drawing.Point(496, 53);
      this.helpButton.Name = "helpButton";
      this.helpButton.Visible = false;
      this.helpButton.Size = new System.Drawing.Size(56, 23);
      this.helpButton.TabIndex = 2;
      this.helpButton.Text = "Help";
      //
      // monitorStatusTitle Prop
      //
      this.monitorStatusTitle.AutoSize = false;
      this.monitorStatusTitle.ForeColor = System.Drawing.Color.Black;
      this.monitorStatusTitle.BackColor = System.Drawing.SystemColors.Control;
      this.monitorStatusTitle.Location = new System.Drawing.Point(15, 8);
      this.monitorStatusTitle.Name = "monitorStatusTitle";
      this.monitorStatusTitle.Size = new System.Drawing.Size(540, 20);
      this.monitorStatusTitle.TabIndex = 0;
      this.monitorStatusTitle.Text = "";
      this.monitorStatusTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // resetMonitorButton Prop
      //
      this.resetMonitorButton.Location = new System.Drawing.Point(496, 115);
      this.resetMonitorButton.Name = "resetMonitorButton";
      this.resetMonitorButton.Visible = false;
      this.resetMonitorButton.Size = new System.Drawing.Size(56, 23);
      this.resetMonitorButton.TabIndex = 1;
      this.resetMonitorButton.Text = "Reset Monitor";
      this.resetMonitorButton.Click += new System.EventHandler(this.OnResetMonitorButtonClick);
      //
      // picTitle Prop
      //
      this.picTitle.TabStop = false;
      this.picTitle.Location = new System.Drawing.Point(8, 6);
      this.picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.picTitle.Image = ((System.Drawing.Image)(resources.GetObject("picTitle.Image")));
      //
      // picPage Prop
      //
      this.picPage.TabStop = false;
      this.picPage.Location = new System.Drawing.Point(15, 62);
      this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.picPage.Image = ((System.Drawing.Image)(resources.GetObject("picPage.Image")));
      //
      // FeatureView Prop
      //
      this.Controls.Add(this.panel);
      this.Name = "FeatureView";
      this.Size = new System.Drawing.Size(620, 670);
      this.panel.ResumeLayout(false);
      this.panel.PerformLayout();

      this.monitorStatusGroupBox.ResumeLayout(false);
      this.monitorGroupBox.ResumeLayout(false);
      this.monitorProcessGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

      this.processStatusRichTextBox.Visible = true;
      this.processStatusRichTextBox.BackColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);
      this.processStatusRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.processStatusRichTextBox.Multiline = true;
      this.processStatusRichTextBox.Cursor = System.Windows.Forms.Cursors.Hand;
      this.processStatusRichTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;

      this.picPage.Name = "picPage";
      this.picPage.Size = new System.Drawing.Size(559, 40);

      this.picTitle.Visible = true;
      this.picTitle.Name = "picTitle";
      this.picTitle.Size = new System.Drawing.Size(540, 40);

      this.panel.PerformLayout();

      //Set up the monitor grid with the appropriate styling
      this.monitorC1FlexGrid.Visible = true;
      this.monitorC1FlexGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
      this.monitorC1FlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.monitorC1FlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
      this.monitorC1FlexGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.OnGridPaint);
      this.monitorC1FlexGrid.Scroll += new System.EventHandler(this.OnGridScroll);
    }
    #endregion
  }
  #endregion // Public Interfaces
}
