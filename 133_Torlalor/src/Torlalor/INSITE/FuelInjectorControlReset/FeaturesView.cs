/*
 * Hosts the feature page as a COM-visible property page: it builds the controls, creates its
 * presenter and raises events that the presenter handles. Init creates the string, help and
 * error-display services and then raises OnInit; SetHelper hands the helper to the presenter as
 * its model; the form's Load raises OnLoadUIPage and UnLoad raises OnUnload. The presenter calls
 * back the text setters, DisableUI, UpdateStatusArea and ShowKeyOffMessage. The start, show and
 * help buttons forward to the presenter, an instructions dialog and the help provider.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using CONMANAPILib;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.FuelInjectorControlReset.Properties;
using Torlalor.INSITE.FuelInjectorControlReset.View;
using ADDINFACTORYAPILib;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
	#region Definition
	/// <summary>
	/// Main View for the feature
	/// </summary>
	[ProgId("Torlalor.FuelInjectorControlResetView.1")]
	[System.Runtime.InteropServices.Guid("A77CA46A-8C81-4969-9E13-902CAF2F9E18")]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
	{
		#region Fields
		/// <summary>
		/// Created in the constructor with this view, so it exists before any of the events below
		/// can fire.
		/// </summary>
		private IFeaturesPresenter _featurePresenter;
		/// <summary>
		/// These three services are created in Init and stay null until it runs, which is why the
		/// help handlers test _helpProvider.
		/// </summary>
		private IErrorDisplay _errorDisplay;
		private IContextSensitiveHelpProvider _helpProvider;
		private ILocalizedStringProvider _stringProvider;
		private IAddInFactory addInFactory = null;

		private object _lockObject;
        /// <summary>
        /// Replaced by a new dialog on each click of the show button.
        /// </summary>
        private ShowInstructionDlg showDlg;

		#endregion

		#region Properties

        /// <summary>
        /// Raised by this view and handled by the presenter: OnInit carries the registry path,
        /// error display and kernel, and SetModel carries the helper as a model.
        /// </summary>
        public event Action OnLoadUIPage;
		public event Action OnUnload;
        public event Action<IFeaturesModel> SetModel;
		public event Action<string, IErrorDisplay, object> OnInit;
		
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public FeaturesView()
        {
            // Called before InitializeComponent so the controls it creates are drawn with visual
            // styles.
            Application.EnableVisualStyles();

            InitializeComponent();
            _featurePresenter = new FeaturesPresenter(this);
            // Assignment inside the declaring class replaces the load and unload handlers the
            // presenter just added with lambdas that call the same presenter methods, so each of
            // these two events has one handler; SetModel and OnInit keep the presenter's
            // subscriptions.
            OnLoadUIPage = () => { _featurePresenter.LoadUIPage(); };
            OnUnload = () => { _featurePresenter.Unload(); };
			_lockObject = new object();
		}

        /// <summary>
        /// Call ShowKeyMessage on CONMANWORKER, to notify User for Key ON OFF message
        /// </summary>
        public void ShowKeyOffMessage()
        {
            try
            {
                // The kernel is used as an add-in factory and indexed by a fixed ID string to get
                // the connection worker; a failed cast or lookup ends in one of the catches below.
                addInFactory = (IAddInFactory)base.Kernel;
                IConManWorker conManWorker = (IConManWorker)addInFactory["{052113AD-8285-4E41-83FA-66B61C7458DF}"];
                conManWorker.ShowKeyMessage(30);
            }
            catch (NullReferenceException)
            {
                // Null-reference and COM failures are logged as warnings and any other exception
                // as an error; none reaches the presenter.
                ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.WRN, "FuelInjectorResetLogic::ShowKeyOffMessage()");
            }
            catch (COMException)
            {
                ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.WRN, "FuelInjectorResetLogic::ShowKeyOffMessage()");
            }
            catch (Exception ex)
            {
                ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.Error, "ECMDataExtraction::ExecuteOperation() Exception is : " + ex.Message);
            }
        }

		#endregion

		#region Overide Methods

		/// <summary>
		/// Initialises the specified registry key path.
		/// </summary>
		/// <param name="regKeyPath">The registry key path.</param>
		/// <exception cref="System.ArgumentNullException">
		/// If passed regKeyPath is null, this exception will be thrown.
		/// </exception>
		[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
		protected override void Init(string regKeyPath)
		{
			// An empty path is rejected the same way as null, before base.Init runs.
			if (String.IsNullOrEmpty(regKeyPath))
			{
				throw new ArgumentNullException();
			}

			base.Init(regKeyPath);
			// Keyed by the registry path and this class's GUID; the presenter builds its own
			// provider from the same pair.
			_stringProvider = Torlalor.INSITE.CNL.Factory.Factory.CreateInstance<ILocalizedStringProvider>();
			_stringProvider.Initialize(regKeyPath, this.GetType().GUID);
			
            _helpProvider = Torlalor.INSITE.CNL.Factory.Factory.CreateInstance<IContextSensitiveHelpProvider>();
            _helpProvider.Initialize(base.Kernel, base.Shell);

            // Created after the string provider because it is initialized with it.
            _errorDisplay = Torlalor.INSITE.CNL.Factory.Factory.CreateInstance<IErrorDisplay>();
            _errorDisplay.Initialize(base.Shell, _stringProvider);

            // Raised last so the presenter receives the finished error display; with no handler
            // attached the presenter gets no string provider or tool level.
            if (null != OnInit)
            {
                OnInit(regKeyPath, _errorDisplay, base.Kernel);
            }
		}

		/// <summary>
		/// Sets the helper.
		/// </summary>
		/// <param name="pUnkHelper">The helper to be wrapped by the View.
		///     <para>
        ///     Note: To access members specific to the model, 
		///     cast to the concrete model's type:
        ///     FeaturesModel model = 
		///     pUnkHelper as FeaturesModel;
        ///     </para>
        /// </param>
		protected override void SetHelper(object pUnkHelper)
		{
			// A null helper is ignored and the base helper is left unset.
			if (null != pUnkHelper)
			{
				base.SetHelper(pUnkHelper);

				if (null != _featurePresenter && null != SetModel)
				{
					// If the helper does not implement IFeaturesModel, the cast yields null and
					// the presenter's SetModel ignores it.
					SetModel(base.Helper as IFeaturesModel);
				}
			}
		}

		#endregion

		#region IHelpInformation Members

		/// <summary>
		/// Gets the help reference target.
		/// </summary>
		/// <value>The help reference target as a GUID</value>
		/// <remarks>Help must be enabled for the target
		/// by generating html and updating the help
		/// index, "helpindex.xml"
		/// </remarks>
		Guid IHelpInformation.GUID
		{
			// Type.GUID returns this class's Guid attribute value, the same GUID that keys the
			// string provider.
			get { return this.GetType().GUID; }
		}
		#endregion

        #region FormEvents

        /// <summary>
        /// Runs when the form loads.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void FeaturesView_Load(object sender, System.EventArgs e)
        {
            // Never null here, because the constructor assigns it before the form can load.
            OnLoadUIPage();
        }
        
        /// <summary>
        /// Runs when the help button is clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            // Help is shown only after Init has created the provider; before that a click does
            // nothing.
            if (null != _helpProvider)
            {
                _helpProvider.ShowHelp(this);
            }
        }
        #endregion

		#region IFeaturesView Members
		/// <summary>
		/// Sets the title
		/// </summary>
		/// <param name="title">The title text.</param>
		public void SetTitle(string title)
		{
			_featureTitle.Text = title;
		}

        /// <summary>
        /// Sets the subtitle
        /// </summary>
        /// <param name="subTitle">The subtitle text.</param>
		public void SetSubtitle(string subTitle)
		{
            _featureSubTitle.Text = subTitle;
		}

        /// <summary>
        /// Sets the button text
        /// </summary>
        /// <param name="helpButtonText">The help button text.</param>
        /// <param name="resetButtonText">The reset button text.</param>
        public void SetButtonText(string helpButtonText, string resetButtonText)
        {
            _featureHelpButton.Text = helpButtonText;
            _startButton.Text = resetButtonText;
        }

        /// <summary>
        /// Sets the Status area title
        /// </summary>
        /// <param name="statusAreaTitle">The status area title.</param>
        public void SetStatusTitle(string statusAreaTitle)
        {
            _status.Text = statusAreaTitle; 
        }

        /// <summary>
        /// Set Instructions Area title and Button Text
        /// </summary>
        /// <param name="instructionHeader"></param>
        /// <param name="showButtonText"></param>
        public void SetGroupBoxHeader(string instructionHeader, string showButtonText)
        {
            _instructionGroupBox.Text = instructionHeader;
            _showBtn.Text = showButtonText;
        }

        /// <summary>
        /// Sets the instructions title
        /// </summary>
        /// <param name="instructionTitle">The instruction title.</param>
        public void SetInstructionTitle(string instructionTitle)
        {
            // Writes the same group box text as the first argument of SetGroupBoxHeader; whichever
            // call runs later wins.
            _instructionGroupBox.Text = instructionTitle;
        }

        /// <summary>
        /// Sets the instructions text
        /// </summary>
        /// <param name="instructionText">The instruction text.</param>
        public void SetInstructionsText(string instructionText)
        {
            _featureInstruction.Text = instructionText;
        }

		/// <summary>
		/// Disable the UI with the permissions are restricted
		/// </summary>
        public void DisableUI()
        {
            // Only the start button is disabled; the help and show buttons stay usable.
            _startButton.Enabled = false;
        }
        #endregion

		#region Overridden OnMethods

		/// <summary>
		/// Called when ECMPropertyPage is unloaded.
		/// </summary>
		protected override void UnLoad()
		{
            // Forwards to the presenter's Unload, which removes the model and view subscriptions.
            OnUnload();
		}

        /// <summary>
        /// Repaints the feature panel when the page is resized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Passing true also invalidates the panel's child controls, so the whole page repaints
            // at the new size.
            _featurePanel.Invalidate(true);
        }
        #endregion

        private void _startButton_Click(object sender, EventArgs e)
        {
            // The presenter confirms with the user, runs the operation and reports back through
            // UpdateStatusArea and ShowKeyOffMessage.
            _featurePresenter.OnResetFeature();
        }

        private void _showBtn_Click_1(object sender, EventArgs e)
        {
            // Reads the title, instructions and OK text from this view's string provider, so it
            // needs Init to have run.
            showDlg = new ShowInstructionDlg();
            showDlg.DisplayDlg(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.Title), _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Instructions),
                                _stringProvider.GetLocalizedString(FuelInjectorControlResetString.OkButtonText));
        }

        private void _featureHelpButton_Click(object sender, EventArgs e)
        {
			if (null != _helpProvider)
            {
                _helpProvider.ShowHelp(this);
            }
        }

        /// <summary>
        /// Method to update the status area text box
        /// </summary>
        /// <param name="status"></param>
        public void UpdateStatusArea(string status)
        {
            // Appends the status and two line breaks to the existing text, then puts the caret one
            // character before the end and scrolls to it; for example, appending B to empty text
            // gives B and two breaks, so Length - 1 is never negative.
            MethodInvoker addStatus = delegate { this._statusTextBox.Text = this._statusTextBox.Text + status + Environment.NewLine + Environment.NewLine; this._statusTextBox.Select(this._statusTextBox.Text.Length - 1, 0); this._statusTextBox.ScrollToCaret(); };
            // Off the UI thread, Invoke runs the append on the control's owning thread and waits
            // for it to finish.
            if (this.InvokeRequired)
            {
                this.Invoke(addStatus);
            }
            else
            {
                addStatus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._featurePanel = new System.Windows.Forms.Panel();
            this._status = new System.Windows.Forms.GroupBox();
            this._statusTextBox = new System.Windows.Forms.RichTextBox();
            this._instructionGroupBox = new System.Windows.Forms.GroupBox();
            this._showBtn = new System.Windows.Forms.Button();
            this._featureInstruction = new System.Windows.Forms.RichTextBox();
            this._startButton = new System.Windows.Forms.Button();
            this._featureHelpButton = new System.Windows.Forms.Button();
            this._titleGroupBox = new System.Windows.Forms.GroupBox();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this._featureSubTitle = new System.Windows.Forms.RichTextBox();
            this._featureTitle = new System.Windows.Forms.Label();
            this._featurePanel.SuspendLayout();
            this._status.SuspendLayout();
            this._instructionGroupBox.SuspendLayout();
            this._titleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _featurePanel
            // 
            this._featurePanel.AutoScroll = true;
            this._featurePanel.Controls.Add(this._status);
            this._featurePanel.Controls.Add(this._instructionGroupBox);
            this._featurePanel.Controls.Add(this._startButton);
            this._featurePanel.Controls.Add(this._featureHelpButton);
            this._featurePanel.Controls.Add(this._titleGroupBox);
            this._featurePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._featurePanel.Location = new System.Drawing.Point(0, 0);
            this._featurePanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._featurePanel.Name = "_featurePanel";
            this._featurePanel.Size = new System.Drawing.Size(1811, 969);
            this._featurePanel.TabIndex = 23;
            // 
            // _status
            // 
            this._status.Controls.Add(this._statusTextBox);
            this._status.Location = new System.Drawing.Point(27, 507);
            this._status.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._status.Name = "_status";
            this._status.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._status.Size = new System.Drawing.Size(1096, 220);
            this._status.TabIndex = 29;
            this._status.TabStop = false;
            // 
            // _statusTextBox
            // 
            this._statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._statusTextBox.Location = new System.Drawing.Point(24, 29);
            this._statusTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._statusTextBox.Name = "_statusTextBox";
            this._statusTextBox.ReadOnly = true;
            this._statusTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this._statusTextBox.Size = new System.Drawing.Size(1058, 172);
            this._statusTextBox.TabIndex = 1;
            this._statusTextBox.Text = "";
            // 
            // _instructionGroupBox
            // 
            this._instructionGroupBox.Controls.Add(this._showBtn);
            this._instructionGroupBox.Controls.Add(this._featureInstruction);
            this._instructionGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._instructionGroupBox.Location = new System.Drawing.Point(27, 171);
            this._instructionGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._instructionGroupBox.Name = "_instructionGroupBox";
            this._instructionGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._instructionGroupBox.Size = new System.Drawing.Size(1096, 302);
            this._instructionGroupBox.TabIndex = 28;
            this._instructionGroupBox.TabStop = false;
            // 
            // _showBtn
            // 
            this._showBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._showBtn.AutoSize = true;
            this._showBtn.Cursor = System.Windows.Forms.Cursors.Default;
            this._showBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._showBtn.FlatAppearance.BorderSize = 0;
            this._showBtn.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this._showBtn.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this._showBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._showBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._showBtn.Location = new System.Drawing.Point(958, -9);
            this._showBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._showBtn.Name = "_showBtn";
            this._showBtn.Size = new System.Drawing.Size(112, 35);
            this._showBtn.TabIndex = 8;
            this._showBtn.UseVisualStyleBackColor = true;
            this._showBtn.Click += new System.EventHandler(this._showBtn_Click_1);
            // 
            // _featureInstruction
            // 
            this._featureInstruction.BackColor = System.Drawing.SystemColors.Control;
            this._featureInstruction.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._featureInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._featureInstruction.Location = new System.Drawing.Point(9, 45);
            this._featureInstruction.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._featureInstruction.Name = "_featureInstruction";
            this._featureInstruction.ReadOnly = true;
            this._featureInstruction.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this._featureInstruction.Size = new System.Drawing.Size(1061, 248);
            this._featureInstruction.TabIndex = 7;
            this._featureInstruction.Text = "";
            // 
            // _startButton
            // 
            this._startButton.Location = new System.Drawing.Point(1000, 838);
            this._startButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(123, 49);
            this._startButton.TabIndex = 27;
            this._startButton.UseVisualStyleBackColor = true;
            this._startButton.Click += new System.EventHandler(this._startButton_Click);
            // 
            // _featureHelpButton
            // 
            this._featureHelpButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._featureHelpButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this._featureHelpButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._featureHelpButton.Location = new System.Drawing.Point(51, 849);
            this._featureHelpButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._featureHelpButton.Name = "_featureHelpButton";
            this._featureHelpButton.Size = new System.Drawing.Size(123, 49);
            this._featureHelpButton.TabIndex = 22;
            this._featureHelpButton.UseVisualStyleBackColor = true;
            this._featureHelpButton.Click += new System.EventHandler(this._featureHelpButton_Click);
            // 
            // _titleGroupBox
            // 
            this._titleGroupBox.Controls.Add(this.iconPictureBox);
            this._titleGroupBox.Controls.Add(this._featureSubTitle);
            this._titleGroupBox.Controls.Add(this._featureTitle);
            this._titleGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._titleGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this._titleGroupBox.Location = new System.Drawing.Point(0, 0);
            this._titleGroupBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._titleGroupBox.Name = "_titleGroupBox";
            this._titleGroupBox.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._titleGroupBox.Size = new System.Drawing.Size(1811, 161);
            this._titleGroupBox.TabIndex = 25;
            this._titleGroupBox.TabStop = false;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Image = global::Torlalor.INSITE.FuelInjectorControlReset.Properties.Resources.adv_ecm;
            this.iconPictureBox.Location = new System.Drawing.Point(1075, 44);
            this.iconPictureBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(48, 48);
            this.iconPictureBox.TabIndex = 30;
            this.iconPictureBox.TabStop = false;
            // 
            // _featureSubTitle
            // 
            this._featureSubTitle.BackColor = System.Drawing.SystemColors.Control;
            this._featureSubTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._featureSubTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._featureSubTitle.Location = new System.Drawing.Point(27, 62);
            this._featureSubTitle.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._featureSubTitle.Name = "_featureSubTitle";
            this._featureSubTitle.ReadOnly = true;
            this._featureSubTitle.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this._featureSubTitle.Size = new System.Drawing.Size(982, 80);
            this._featureSubTitle.TabIndex = 6;
            this._featureSubTitle.Text = "";
            // 
            // _featureTitle
            // 
            this._featureTitle.AutoSize = true;
            this._featureTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this._featureTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._featureTitle.Location = new System.Drawing.Point(2, 28);
            this._featureTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._featureTitle.Name = "_featureTitle";
            this._featureTitle.Size = new System.Drawing.Size(0, 25);
            this._featureTitle.TabIndex = 5;
            // 
            // FeaturesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1811, 969);
            this.Controls.Add(this._featurePanel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FeaturesView";
            this.Load += new System.EventHandler(this.FeaturesView_Load);
            this._featurePanel.ResumeLayout(false);
            this._status.ResumeLayout(false);
            this._instructionGroupBox.ResumeLayout(false);
            this._instructionGroupBox.PerformLayout();
            this._titleGroupBox.ResumeLayout(false);
            this._titleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent: _featurePanel fills the page and holds the
        /// title, instruction and status group boxes and both bottom buttons.
        /// </summary>
        private System.Windows.Forms.Panel _featurePanel;
        private System.Windows.Forms.GroupBox _status;
        private System.Windows.Forms.RichTextBox _statusTextBox;
        private System.Windows.Forms.GroupBox _instructionGroupBox;
        private System.Windows.Forms.Button _showBtn;
        private System.Windows.Forms.RichTextBox _featureInstruction;
        private System.Windows.Forms.Button _startButton;
        private System.Windows.Forms.GroupBox _titleGroupBox;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.RichTextBox _featureSubTitle;
        private System.Windows.Forms.Label _featureTitle;
        private System.Windows.Forms.Button _featureHelpButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
    #endregion
}
