/*
 * A WinForms property page that shows a grid of monitored values, a grid of logged occurrences, a
 * status area and instruction text, and passes its lifecycle on to a presenter. The constructor
 * creates a FeaturesPresenter with this view and routes the reset action and context help requests
 * to handlers. Init creates the help provider and runs the base Init, then raises the initialize
 * event and after it the load event. SetHelper raises the model event, and UnLoad raises the
 * unload event. The presenter fills the page through the Set, Populate and Update methods, and
 * errors in Init, UnLoad and ShowInstructions appear in a message box instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.SpecialFeatures;              // Base class
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using C1.Win.C1FlexGrid;
using GridRow = C1.Win.C1FlexGrid.Row;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;
using SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum;
using StringAlignment = System.Drawing.StringAlignment;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// Derives from the ECMPropertyPage base class, which in turn derives from the System.Windows.Forms.UserControl class.
	/// This class provides the GUI part of a feature plugin implementation.
    /// </summary>
    [Guid("C682A072-34A6-45E3-A31B-1F8362044172")]
    [ProgId("Torlalor.DEFPumpFilterLifeMonitorView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    [ComVisible(true)]
    public sealed partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
    {
		#region Member Variables

		/// <summary>
		/// Created in the constructor, which also subscribes its OnResetButtonClicked handler to
		/// resetButtonClicked.
		/// </summary>
		private IFeaturesPresenter m_Presenter;
		private IErrorDisplay m_ErrorDisplay = null;
		/// <summary>
		/// Stays null until Init creates it, so a help request before Init does nothing.
		/// </summary>
		private IContextSensitiveHelpProvider m_HelpProvider = null;
		/// <summary>
		/// The localizedStringProvider object of this feature. 
		/// </summary>
		private ILocalizedStringProvider m_LocStringProvider = null;
        /// <summary>
        /// Kept even when null and passed to ShowHelp with every help request.
        /// </summary>
        private object m_Helper;
		/// <summary>
		/// These private delegates back the public custom events below and are raised with
		/// ?.Invoke, so a missing subscriber means nothing happens.
		/// </summary>
		private EventHandler OnLoadPropertyPage;
		private EventHandler OnUnLoadPropertyPage;
		private EventHandler<ModelArgs> SetViewModel;
		private EventHandler<InitArgs> OnViewInitialize;
		public event Action resetButtonClicked;
		/// <summary>
		/// Replaced with a new dialog on each ShowInstructions call; it is null until the first
		/// call.
		/// </summary>
		private ShowInstructionDlg INSTRUCTIONS;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel bodyPanel;
		private System.Windows.Forms.GroupBox DescriptionGrpBx;
		private System.Windows.Forms.Button readMoreButton;
		private System.Windows.Forms.RichTextBox instructionsTextBox;
		private System.Windows.Forms.Label instructionsLabel;
		private System.Windows.Forms.GroupBox monitorGridBox;
		private C1.Win.C1FlexGrid.C1FlexGrid monitorGrid;
		private System.Windows.Forms.PictureBox connectorPictureBox;
		private System.Windows.Forms.GroupBox logGridBox;
		private C1.Win.C1FlexGrid.C1FlexGrid logGrid;
		private System.Windows.Forms.GroupBox connectorGroupBox;
		private System.Windows.Forms.RichTextBox connectorTextBox;
		private System.Windows.Forms.Button logResetButton;
		private System.Windows.Forms.Button showConnectorButton;
		private System.Windows.Forms.GroupBox statusGroupBox;
		private System.Windows.Forms.RichTextBox statusArea;
		#endregion


        #region Constructors/Destructors

        /// <summary>
        /// Creates the view and hooks up the context sensitive help.
        /// </summary>
       	public FeaturesView()
		{
			// The layout was never built and nothing created the presenter, which hears the
			// page's events and the reset.
			InitializeComponent();
			m_Presenter = new FeaturesPresenter(this);
			resetButtonClicked += m_Presenter.OnResetButtonClicked;
			OnContextHelpNeeded += FeaturesView_OnContextHelpNeeded;
		}

		/// <summary>
		/// This function sets the help file path for any help guide needed
		/// </summary>
		protected override void Init(string regKeyPath)
		{
			string localPath = Config.LocalPath;
			// The help file is looked up in the configured local folder under the runtime file
			// name.
			string path = System.IO.Path.Combine(localPath, RuntimeValues.StrHelpFileName);
			try
			{
				// If Create throws, base.Init and both events are skipped and the page stays
				// uninitialised apart from the message box.
				m_HelpProvider = ContextSensitiveHelpProvider.Create(path);
				base.Init(regKeyPath);
				// The presenter was never given the kernel nor told to fill the page.
				OnViewInitialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
				// Raised after the initialize event, so handlers already have the registry path,
				// error display and Kernel when they fill the page.
				OnLoadPropertyPage?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				// Shows the inner exception when one exists, otherwise the exception itself;
				// nothing is rethrown.
				MessageBox.Show((ex.InnerException ?? ex).ToString());

			}
		}

		/// <summary>
		/// Stores the helper that is used to bring up the context sensitive help window.
		/// </summary>
		protected override void SetHelper(object helper)
		{
			// store the helper for later use even if it's NULL
			m_Helper = helper;
			// After the base stores the helper, it is raised as the model; the as-cast yields null
			// for a helper that is not an IFeaturesModel, so handlers receive null then.
			base.SetHelper(helper);
			// The helper (the model) never reached the presenter.
			SetViewModel?.Invoke(this, new ModelArgs(helper as IFeaturesModel));
		}
		Guid IHelpInformation.GUID
		{
			// Always the same value, and it is used as the help topic key in
			// FeaturesView_OnContextHelpNeeded.
			get { return new Guid("9000494D-1858-4c38-B2B1-001E5706510F"); }
		}
		#endregion

		#region Event Handlers 
		private void FeaturesView_OnContextHelpNeeded(object sender, System.EventArgs e)
		{
			// Without a help provider the request is silently ignored.
			if (m_HelpProvider != null)
			{
				m_HelpProvider.ShowHelp(((IHelpInformation)this).GUID.ToString(), m_Helper);
			}
		}
		private void OnDefectDescClicked(object sender, System.EventArgs e)
		{
            System.Windows.Forms.MessageBox.Show(loc.Strings["TxtBoxNoShow0"]);
        }

        /// <summary>
		/// helper function.
		/// </summary>        
		private void OnReadLinkClicked(object sender, EventArgs e)
        {
			// ShowInstructions is reached only through this handler in the code shown.
			ShowInstructions();
		}
		#endregion

		#region Member Functions
		public void SetTitle(string title)
		{
            DescriptionGrpBx.Text = title;
		}

		public void SetSubtitle(string subTitle)
		{
		}

		public void InitializeUI(string instructionsGridHeader, string instructionText, string statusText)
		{
			instructionsTextBox.Text = instructionText;

			monitorGridBox.Text = instructionsGridHeader;

            monitorGrid.Location = new Point(-1, -1);
			// Cell (0,0) holds the grid title written by SetMonitorGridHeaders.
			monitorGrid.GetCellRange(0, 0).StyleNew.TextAlign = TextAlignEnum.LeftCenter;
            
            statusGroupBox.Text = statusText;

        }

		public void SetMonitorGridHeaders(string monitorGridHeader, string nameCol, string valueCol, string unitCol)
		{
			monitorGrid.Location = new Point(-1, -1);
            // Row 0 holds the title and row 1 the three column captions, so data rows begin at row
            // 2 when callers keep this layout.
            monitorGrid.SetData(0, 0, monitorGridHeader);
			monitorGrid.AllowMerging = AllowMergingEnum.Custom;
            
            //--Parameter----Value----Units--

            monitorGrid.SetData(1, 0, nameCol);
			monitorGrid.SetData(1, 1, valueCol);
			monitorGrid.SetData(1, 2, unitCol);
		}

        public void SetLogGridHeaders(string logGridHeader, string occurance, string logParam1, string logParam2)
        {
            // Unlike the monitor grid, the log grid's title goes on its group box and its headings
            // on column captions.
            logGridBox.Text = logGridHeader;
            logGrid.Cols[0].Caption = occurance;
            logGrid.Cols[1].Caption = logParam1;
            logGrid.Cols[2].Caption = logParam2;

        }

        public void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText)
	{ 
	logResetButton.Text = resetButtonText;
	readMoreButton.Text = helpButtonText;
		showConnectorButton.Text = showButtonText;

	}


        public void SetMonitorGridsRowCount(int rowCount)
        {
            // The count includes the two heading rows; for example, five parameters at rows 2 to 6
            // need a count of 7.
            monitorGrid.Rows.Count = rowCount;

        }
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            monitorGrid.SetData(row, 0, displayName);
            // "N/A" stays in the value column until UpdateMonitorGridData writes a reading.
            monitorGrid.SetData(row, 1, "N/A");
            monitorGrid.SetData(row, 2, unit);

        }

        public void UpdateMonitorGridData(int row, string value)
        {
            // Only the value column changes; the name and unit written by PopulateMonitorGrid
            // stay.
            monitorGrid.SetData(row, 1, value);

        }

        public void UpdateLogGridValues(int row, string occurance, string distanceVal, string timeVal)
        {
            logGrid.SetData(row, 0, occurance);
            logGrid.SetData(row, 1, distanceVal);
            logGrid.SetData(row, 2, timeVal);

        }


        public void UpdateStatusArea(string status)
		{
			statusArea.Text = status;
		}

        /// <summary>
        /// Read more button for help
        /// </summary> 
        private void OnReadMoreClicked(object sender, EventArgs e)
        {
			System.Windows.Forms.MessageBox.Show(loc.Strings["TxtBoxReadMore"]);
        }

        /// <summary>
        /// Forwards subscriptions to OnViewInitialize, which Init raises.
        /// </summary>
        public event EventHandler<InitArgs> OnInit
		{
		   add
		   {
		       OnViewInitialize += value;
		   }
		   remove
		   {
		       OnViewInitialize -= value;
		   }
		}

		/// <summary>
		/// Forwards to SetViewModel, which SetHelper raises.
		/// </summary>
		public event EventHandler<ModelArgs> SetModel
		{
		   add
		   {
		       SetViewModel += value;
		   }
		   remove
		   {
		       SetViewModel -= value;
		   }
		}

		/// <summary>
		/// Forwards to OnUnLoadPropertyPage, which UnLoad raises.
		/// </summary>
		public event EventHandler OnUnload
		{
		   add
		   {
		       OnUnLoadPropertyPage += value;
		   }
		   remove
		   {
		       OnUnLoadPropertyPage -= value;
		   }
		}

		/// <summary>
		/// Forwards to OnLoadPropertyPage, which Init raises after the initialize event.
		/// </summary>
		public event EventHandler OnLoadUIPage
		{
		   add
		   {
		       OnLoadPropertyPage += value;
		   }
		   remove
		   {
		       OnLoadPropertyPage -= value;
		   }
		}

		/// <summary>
        /// Unloads the form.
        /// </summary>
        protected override void UnLoad()
		{
			try
			{
				// A failing handler is caught and reported, so UnLoad itself never throws.
				this.OnUnLoadPropertyPage?.Invoke(this, EventArgs.Empty);

			}
			catch (Exception ex)
			{
				MessageBox.Show((ex.InnerException ?? ex).ToString());
			}

		}

		protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        } //OnResize()


        /// <summary>
        /// Disables the buttons.
        /// </summary>
        public void DisableButtons()
	     {
		   // Only the reset button is disabled; DisableUI also disables both grid boxes.
		   this.logResetButton.Enabled = false;   
	    }

	    /// <summary>
        /// Disables the UI.
        /// </summary>
        public void DisableUI()
	     {
           // Disabling a group box also disables the grid inside it.
           this.monitorGridBox.Enabled = false;
		   this.logGridBox.Enabled = false;
		   this.logResetButton.Enabled = false;
		   // The dialog exists only if ShowInstructions has been called.
		   if (this.INSTRUCTIONS != null)
		       this.INSTRUCTIONS.Enabled = false;
	    }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the localization object before the designer components and the base
				// class.
				if (loc != null)
					loc.Dispose();
				if (components != null)	components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void ShowInstructions()
		{
			// A new dialog is built on every call; the previous one is not closed here.
			INSTRUCTIONS = new ShowInstructionDlg();
			try
			{
				// The localized text is written to the label and then loaded into the dialog as
				// its content.
				instructionsLabel.Text = loc.Strings["Peak_Flow_Rate_Text"];
		     	INSTRUCTIONS.LoadInstructions(instructionsLabel.Text);
			
				// The dialog sits 80 pixels left of this control and is 50 pixels wider; a control
				// at (100,20) that is 600 wide gives a dialog at (20,20) that is 650 wide.
				INSTRUCTIONS.Location = new Point((this.Location.X) - 80,this.Location.Y);

				INSTRUCTIONS.Width = this.Width+50;
				INSTRUCTIONS.Height = this.Height;

				INSTRUCTIONS.TopMost = true;

				// Manual start position makes the form use the Location set above instead of a
				// default placement.
				INSTRUCTIONS.StartPosition = FormStartPosition.Manual;
					this.INSTRUCTIONS.AutoScrollPosition = new Point(0, 0);
				INSTRUCTIONS.ShowDlg(this);
				INSTRUCTIONS.Activate();
				INSTRUCTIONS.Focus();

			}
			catch (Exception ex)
			{
				MessageBox.Show((ex.InnerException ?? ex).ToString());
			}

		}
		#endregion
	}
}
