using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using ADDINFACTORYAPILib;
using Torlalor.JALNOTEC.FuelSystemPerformanceMonitor.View;
using Torlalor.JALNOTEC.MessageLogger;
// The contract the view implements (IFSPMFeaturesView, its event args).
using Torlalor.INSITE.FuelSystemPerformanceMonitor;

namespace Torlalor.JALNOTEC.FuelSystemPerformanceMonitor
{
    /// <summary>
    /// Class FSPMFeaturesView.
    /// Implements the <see cref="Torlalor.JALNOTEC.CNL.SpecialFeatures.ECMPropertyPage" />
    /// Implements the <see cref="Torlalor.JALNOTEC.FuelSystemPerformanceMonitor.IFSPMFeaturesView" />
    /// Implements the <see cref="Torlalor.JALNOTEC.CNL.Help.IHelpInformation" />
    /// </summary>
    /// <seealso cref="Torlalor.JALNOTEC.CNL.SpecialFeatures.ECMPropertyPage" />
    /// <seealso cref="Torlalor.JALNOTEC.FuelSystemPerformanceMonitor.IFSPMFeaturesView" />
    /// <seealso cref="Torlalor.JALNOTEC.CNL.Help.IHelpInformation" />
    [System.ComponentModel.DesignerCategoryAttribute("Form")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("B83FDFAE-ABF8-4723-8D76-88C5CDF3A96D")]
    [System.Runtime.InteropServices.ProgIdAttribute("Torlalor.FSPMView.1")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed partial class FSPMFeaturesView : ECMPropertyPage, IFSPMFeaturesView, IHelpInformation
    {
        #region Fields
        /// <summary>
        /// The _Presenter
        /// </summary>
        private FSPMFeaturesPresenter _Presenter;
        /// <summary>
        /// The _Error
        /// </summary>
        private IErrorDisplay _Error;
        /// <summary>
        /// The ContextSensitiveHelpProvider
        /// </summary>
        private IContextSensitiveHelpProvider _ContextSensitiveHelpProvider;
        /// <summary>
        /// Provides access to the string resources.
        /// </summary>
        private ILocalizedStringProvider _LocalizedStringProvider;
        private object _HelperProvider;
        private EventHandler _ResetButton;
        private EventHandler _ExportButton;
        private EventHandler<ModelArgs> _SetModel;
        private EventHandler<InitArgs> _OnInit;
        private EventHandler _OnUnload;
        private EventHandler _OnLoadUIPage;

        /// <summary>
        /// CanToolBarPrint
        /// </summary>
        public bool CanToolBarPrint = true;
        private IAddInFactory AddinFactoryApi;
        private ShowInstructionDlg installInstructionWindow;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Button ResetBtn;
        private System.Windows.Forms.Button ExportBtn;
        private System.Windows.Forms.GroupBox EngineInformationGroupBox;
        private C1.Win.C1FlexGrid.C1FlexGrid EngineInformationGrid;
        private System.Windows.Forms.GroupBox PerformanceMonitorGroupBox;
        private C1.Win.C1FlexGrid.C1FlexGrid PerformanceMonitorGrid;
        private System.Windows.Forms.Button HelpBtn;
        private System.Windows.Forms.GroupBox InstructionGroupBox;
        private System.Windows.Forms.RichTextBox InstructionTxtBx;
        private System.Windows.Forms.Label PerformanceMonitorLbl;
        private System.Windows.Forms.PictureBox LogoPictureBox;
        private System.Windows.Forms.GroupBox TitleGroupBox;
        private System.Windows.Forms.Button ShowBtn;
        private System.Windows.Forms.RichTextBox SubTitleTxt;
        private System.Windows.Forms.GroupBox StatusGroupBox;
        private System.Windows.Forms.RichTextBox StatusContent;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FSPMFeaturesView"/> class.
        /// </summary>
        public FSPMFeaturesView()
        {
            // The designer creates the controls here. Init must run after this, because it
            // attaches handlers to ResetBtn.
            InitializeComponent();
            // The view makes its presenter and joins the buttons' handlers to it.
            _Presenter = new FSPMFeaturesPresenter(this);
            _ResetButton += delegate { _Presenter.ResetClicked(); };
            _ExportButton += delegate { _Presenter.Export(); };
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the specified registry key path.
        /// Passes the specified <paramref name="regKeyPath"/> to the <see cref="ECMPropertyPage"/> property page.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        protected override void Init(string regKeyPath)
        {
            log.LogVerbose("Initializing FSPMFeaturesView");
            //pass the registry key path to the parent property page.
            base.Init(regKeyPath);
            // Handlers are attached on every Init and detached in UnLoad. A second Init with no
            // UnLoad in between would attach the Reset click twice and raise it twice.
            RegisterEventHandlers();
            this.SetHelpContextID("Fuel_Performance_Monitor.htm");
            // The print calls use this help provider.
            _ContextSensitiveHelpProvider = new PageHelpProvider();
            //notify the presenter that the Init event has occurred.
            if (_OnInit != null)
            {
                _OnInit(this, new InitArgs());
            }

            // This runs after the OnInit subscribers, so any helper stored earlier is discarded
            // here. Only a later SetHelper call supplies a new one.
            _HelperProvider = null;
        }

        /// <summary>
        /// SetHelper method. Saves the value of the parameter to a local variable (_HelperProvider) to be used for displaying the help link.
        /// </summary>
        /// <param name="pUnkHelper">one variable which contains the helper.</param>
        protected override void SetHelper(object pUnkHelper)
        {
            _HelperProvider = pUnkHelper;
            // The helper is the model, handed to the presenter through SetModel.
            _SetModel?.Invoke(this, new ModelArgs(GetDocument<IFSPMFeaturesModel>(pUnkHelper)));
        }


        /// <summary>
        /// If the Help from JALNOTEC does not work, this is the method to call to display the online help from JALNOTEC.
        /// </summary>
        /// <param name="bCanPrint">_ContextSensitiveHelpProvider.ProvideHelp.</param>
        protected override void CanPrint(out bool bCanPrint)
        {
            log.LogVerbose("FSPMFeaturesView.CanPrint");
            // Both print queries show help instead of printing. The query always reports true, so
            // the host keeps its print commands enabled.
            _ContextSensitiveHelpProvider.ProvideHelp(this);
            bCanPrint = true;
        }


        /// <summary>
        /// Determines whether this instance can print preview.
        /// </summary>
        /// <param name="bCanPrint">if set to <c>true</c> [b can print].</param>
        protected override void CanPrintPreview(out bool bCanPrint)
        {
            log.LogVerbose("FSPMFeaturesView.CanPrintPreview");
            //we display the same help for both print and print preview
            CanPrint(out bCanPrint);
        }


        /// <summary>
        /// If the print from JALNOTEC does not work for any reason, this is the method to call to display the online help in JALNOTEC.
        /// </summary>
        /// <param name="bPrompt">_ContextSensitiveHelpProvider.ShowHelp.</param>
        protected override void Print(bool bPrompt)
        {
            log.LogVerbose("Print called from FSPM");
            _ContextSensitiveHelpProvider.ShowHelp();
        }


        /// <summary>
        /// If the print preview from JALNOTEC does not work for any reason, this is the method to call to display the online help in JALNOTEC.
        /// </summary>
        protected override void PrintPreview()
        {
            log.LogVerbose("PrintPreview called from FSPM");
            // Preview passes true for the prompt flag, but Print does not read that flag.
            Print(true);
        }
        /// <summary>
        /// Registers the event handlers.
        /// </summary>
        private void RegisterEventHandlers()
        {
            log.LogVerbose("Registering event handlers");
            this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
        }


        /// <summary>
        /// Releases the event handlers.
        /// </summary>
        private void ReleaseEventHandlers()
        {
            log.LogVerbose("Releasing event handlers");
            // Removing a handler through a new delegate still works, because delegates with the
            // same target and method compare equal.
            this.ResetBtn.Click -= new System.EventHandler(this.ResetBtn_Click);
        }


        /// <summary>
        /// Gets the globally unique identification (GUID) associated with the parameter group.
        /// </summary>
        /// <value>>The GUID associated with the parameter group.</value>
        Guid IHelpInformation.GUID
        {
            get
            {
                // This always returns Guid.Empty; no parameter group GUID is reported for this
                // page.
                return Guid.Empty;
            }
        }


        /// <summary>
        /// Called when [HyperLink Click].
        /// </summary>
        /// <param name="o">The object.</param>
        /// <param name="s">The event args.</param>
        private void HyperLinkButton_Click(object o, EventArgs s)
        {
            (this as IHelpInformation).ShowHelp();
        }


        /// <summary>
        /// Called when [HyperLink Mouse Down].
        /// </summary>
        /// <param name="o">The object.</param>
        /// <param name="s">The event args.</param>
        private void HyperLinkButton_MouseDown(object o, EventArgs s)
        {
            (this as IHelpInformation).ShowHelp();
        }


        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">The title.</param>
        public void SetTitle(string title)
        {
            this.PerformanceMonitorLbl.Text = title;
        }

        /// <summary>
        /// Sets the subtitle.
        /// </summary>
        /// <param name="subTitle">The sub title.</param>
        public void SetSubtitle(string subTitle)
        {
            this.SubTitleTxt.Text = subTitle;
        }


        /// <summary>
        /// Tables the initialize status.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="nameCol">The name col.</param>
        /// <param name="valueCol">The value col.</param>
        public void SetEngineInformationGrid(string title, string nameCol, string valueCol)
        {
            this.EngineInformationGroupBox.Text = title;
            // Column 0 holds parameter names and column 1 holds values. The same indexes are used
            // when the grid is populated.
            this.EngineInformationGrid.Cols[0].Caption = nameCol;
            this.EngineInformationGrid.Cols[1].Caption = valueCol;
        }


        /// <summary>
        /// Changes the reset button state.
        /// </summary>
        /// <param name="state">state</param>
        public void ChangeResetBtnState(bool state)
        {
            this.ResetBtn.Enabled = state;
        }

        /// <summary>
        /// Changes the reset button fade.
        /// </summary>
        /// <param name="state">The state.</param>
        public void ChangeResetBtnFade(bool state)
        {
            log.LogDebug("ChangeResetBtnFade function called");
            // A false state runs the fade-out sequence. A true state only re-enables the button
            // and leaves its FlatStyle as it is.
            if (!state)
            {
                log.LogDebug("After clicking on reset button, interupt callback received from Presenter to ChangeResetBtnFade function");
                // Focus is moved to the button before it is disabled, because a disabled control
                // cannot take focus.
                this.ResetBtn.Select();
                log.LogDebug("ChangeResetBtnFade set focus on reset button");
                // The flat style is set while the button is still enabled, and then Enabled is
                // turned off. Update forces an immediate repaint so the new look shows before the
                // next message cycle.
                this.ResetBtn.FlatStyle = FlatStyle.Flat;
                log.LogDebug("ChangeResetBtnFade changes reset button FlatStyle to flat");
                this.ResetBtn.Enabled = false;
                log.LogDebug("ChangeResetBtnFade changes reset button Enabled to false");
                this.ResetBtn.Update(); //to prevent Starter DLL blue border from appearing around the Reset button.
                log.LogDebug("ChangeResetBtnFade updated");
            }
            else if (state)
            {
                log.LogDebug("Setting log.LogDebug same in else part");
                this.ResetBtn.Enabled = true;
                log.LogDebug("ChangeResetBtnFade called isConn true");
            }
            log.LogDebug("ChangeResetBtnFade function completed");
        }

        /// <summary>
        /// Change Status of Status Area.
        /// </summary>
        public void ChangeStatusState(bool state)
        {
            // This toggles only the status text. The status group box and its title stay visible.
            StatusContent.Visible = state;
        }
		
        /// <summary>
        /// Sets the performance monitor grid.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="nameCol">The name col.</param>
        /// <param name="valueCol">The value col.</param>
        public void SetPerformanceMonitorGrid(string title, string nameCol, string valueCol)
        {
            this.PerformanceMonitorGroupBox.Text = title;
            // These column indexes match the ones PopulatePerformanceMonitorGrid writes to.
            this.PerformanceMonitorGrid.Cols[0].Caption = nameCol;
            this.PerformanceMonitorGrid.Cols[1].Caption = valueCol;
        }

        /// <summary>
        /// Populates the engine information grid.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        public void PopulateEngineInformationGrid(Dictionary<string, string> parameterData)
        {
            // The grid is resized to the fixed rows plus one row per entry, and every data row is
            // rewritten. Rows left over from an earlier, longer call are removed by the resize
            // rather than cleared.
            this.EngineInformationGrid.Rows.Count = parameterData.Count + this.EngineInformationGrid.Rows.Fixed;
            // Writing starts below the fixed header rows so the column captions set in
            // SetEngineInformationGrid are not overwritten. Rows follow the dictionary's
            // enumeration order.
            int i = this.EngineInformationGrid.Rows.Fixed;
            foreach (KeyValuePair<string, string> parameter in parameterData)
            {
                this.EngineInformationGrid[i, 0] = parameter.Key;
                this.EngineInformationGrid[i, 1] = parameter.Value;
                i++;
            }
        }

        /// <summary>
        /// Populates the performance monitor grid.
        /// rows
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        public void PopulatePerformanceMonitorGrid(Dictionary<string, string> parameterData)
        {
            // The scroll offset is read before the row count changes, because resizing the rows
            // can move the view. It is then restored, so a periodic refresh leaves the user at the
            // same place in the list.
            int Ypos = PerformanceMonitorGrid.ScrollPosition.Y;
            int Xpos = PerformanceMonitorGrid.ScrollPosition.X;
            // The fixed header rows are kept and one data row is added per entry. For example,
            // with 1 fixed row and 5 entries, Rows.Count becomes 6 and the data sits in rows 1 to
            // 5. An empty dictionary leaves only the header rows.
            this.PerformanceMonitorGrid.Rows.Count = parameterData.Count + this.PerformanceMonitorGrid.Rows.Fixed;
            int i = this.PerformanceMonitorGrid.Rows.Fixed;
            foreach (KeyValuePair<string, string> parameter in parameterData)
            {
                this.PerformanceMonitorGrid[i, 0] = parameter.Key;
                this.PerformanceMonitorGrid[i, 1] = parameter.Value;
                i++;
            }
            // This restores the offset saved above. If the new data has fewer rows, the grid may
            // limit how far it can scroll.
            PerformanceMonitorGrid.ScrollPosition = new System.Drawing.Point(Xpos, Ypos);
        }

        /// <summary>
        /// Method to disable the export button.
        /// </summary>
        public void DisableExportButton()
        {
            // Disable Export button
            this.ExportBtn.Enabled = false;
        }

        /// <summary>
        /// Hides the instruction group box.
        /// </summary>
        public void HideInstructionBox()
        {
            // Hiding the instruction box also hides Reset, Export and Help, so none of those
            // actions can be reached afterwards.
            this.InstructionGroupBox.Hide();
            this.ResetBtn.Hide();
            this.ExportBtn.Hide();
            this.HelpBtn.Hide();
        }

        /// <summary>
        /// Sets the button text.
        /// </summary>
        /// <param name="helpButtonText">The help button text.</param>
        /// <param name="exportButtonText">The export button text.</param>
        /// <param name="resetButtonText">The reset button text.</param>
        /// <param name="showButtonText">The show button text.</param>
        public void SetButtonText(string helpButtonText, string exportButtonText, string resetButtonText, string showButtonText)
        {
            this.HelpBtn.Text = helpButtonText;
            this.ExportBtn.Text = exportButtonText;
            this.ResetBtn.Text = resetButtonText;
            this.ShowBtn.Text = showButtonText;
        }

        /// <summary>
        /// Sets the instruction.
        /// </summary>
        /// <param name="instruction">The instruction.</param>
        /// <param name="instructionText">The instruction text.</param>
        public void SetInstruction(string instruction, string instructionText)
        {
            this.InstructionGroupBox.Text = instruction;
            this.InstructionTxtBx.Text = instructionText;
        }
		
        /// <summary>
        ///To display the message
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="title"></param>
        public void DisplayMessage(string Message, string title)
        {
            // The message box is modal, so the caller waits until the user dismisses it.
            MessageBox.Show(Message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
		
		///<Summary>
        ///To set the status title
        ///</Summary>
        ///<param name="statusAreaTitle"></param>
        public void SetStatusTitle(string statusAreaTitle)
        {
            this.StatusGroupBox.Text = statusAreaTitle;
        }

        /// <summary>
        /// To set the status area text.
        /// </summary>
        /// <param name="status"></param>
        public void UpdateStatusArea(string status)
        {
            this.StatusContent.Text = status;
        }

        /// <summary>
        /// To disable UI Grids .
        /// </summary>
        public void DisableUI()
        {
            // Sorting and editing are switched off so the user cannot reorder or change the values
            // while the page is disabled.
            this.PerformanceMonitorGrid.AllowSorting = AllowSortingEnum.None;
            this.PerformanceMonitorGrid.AllowEditing = false;
            C1.Win.C1FlexGrid.CellRange rg = this.PerformanceMonitorGrid.GetCellRange(0, 0, 0, 1);
            rg.Style = this.PerformanceMonitorGrid.Styles["Header"];
            // The "Header" style is added here and its properties are set below. Column 0 holds
            // names and column 1 holds values, which matches the 0..1 range taken above.
            C1.Win.C1FlexGrid.CellStyle hdstyle = this.PerformanceMonitorGrid.Styles.Add("Header");
            hdstyle.BackColor = System.Drawing.SystemColors.Control;
            hdstyle.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            hdstyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Bold));
            hdstyle.WordWrap = true;
            hdstyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            hdstyle.Margins.Left = hdstyle.Margins.Right = hdstyle.Margins.Top = hdstyle.Margins.Bottom = 0;
            hdstyle.Border.Color = System.Drawing.SystemColors.AppWorkspace;
            hdstyle.Border.Direction = BorderDirEnum.None;
            hdstyle.Border.Style = BorderStyleEnum.Etched;
            // The header range is given the "Header" style again after its properties are set, so
            // row 0 shows the configured colours, font and border.
            rg.Style = this.PerformanceMonitorGrid.Styles["Header"];

            // This block repeats the same header styling for the engine information grid, so both
            // grids look alike once the page is disabled.
            this.EngineInformationGrid.AllowSorting = AllowSortingEnum.None;
            this.EngineInformationGrid.AllowEditing = false;
            C1.Win.C1FlexGrid.CellRange eg = this.EngineInformationGrid.GetCellRange(0, 0, 0, 1);
            eg.Style = this.EngineInformationGrid.Styles["Header"];
            C1.Win.C1FlexGrid.CellStyle hstyleEG = this.EngineInformationGrid.Styles.Add("Header");
            hstyleEG.BackColor = System.Drawing.SystemColors.Control;
            hstyleEG.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            hstyleEG.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Bold));
            hstyleEG.WordWrap = true;
            hstyleEG.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            hstyleEG.Margins.Left = hstyleEG.Margins.Right = hstyleEG.Margins.Top = hstyleEG.Margins.Bottom = 0;
            hstyleEG.Border.Color = System.Drawing.SystemColors.AppWorkspace;
            hstyleEG.Border.Direction = BorderDirEnum.None;
            hstyleEG.Border.Style = BorderStyleEnum.Etched;
            eg.Style = this.EngineInformationGrid.Styles["Header"];

            this.ResetBtn.FlatAppearance.BorderSize = 0;
        }
		
		/// <summary>
        /// Fires when initialization is complete.
        /// </summary>
        public event EventHandler<InitArgs> OnInit
        {
            add
            {
                // Subscribers added here are called from Init after the base page has received its
                // registry key path.
                _OnInit += value;
            }
            remove
            {
                _OnInit -= value;
            }
        }

        /// <summary>
        /// Fires when the model has been updated and a subsequent update to the view is required.
        /// </summary>
        public event EventHandler<ModelArgs> SetModel
        {
            add
            {
                // Raised by SetHelper.
                _SetModel += value;
            }
            remove
            {
                _SetModel -= value;
            }
        }

        /// <summary>
        /// Fires when the property page control is unloaded. Used to release event handlers.
        /// </summary>
        public event EventHandler OnUnload
        {
            add
            {
                _OnUnload += value;
            }
            remove
            {
                _OnUnload -= value;
            }
        }

        /// <summary>
        /// Fires when the eCal property page is being loaded.
        /// </summary>
        public event EventHandler OnLoadUIPage
        {
            add
            {
                _OnLoadUIPage += value;
            }
            remove
            {
                _OnLoadUIPage -= value;
            }
        }

        /// <summary>
        /// Unload method. This method will call the presenter to clear out any internal state for this control in the event the user changes to a different ECM.
        /// It will also call the ReleaseEventHandlers method to remove all subscribed event handlers.
        /// </summary>
        protected override void UnLoad()
        {
            // State is saved to the per-user registry before the subscribers run, so the saved
            // values reflect the page as it stood on leaving.
            save_registry.UpdateState(Application.UserAppDataRegistry, RegistryKeyPath);
            // Subscribers to OnUnload are notified here. This lets them clear internal state when
            // the user switches to a different ECM.
            if (_OnUnload != null)
            {
                _OnUnload.Invoke(this, new EventArgs());
            }
            // The instruction dialog is closed when the page unloads so it does not outlive the
            // page. Nothing is done if the dialog was never created.
            if (installInstructionWindow != null)
            {
                installInstructionWindow.Close();
            }
            // Detaching last means the Reset button cannot raise events once the page has been
            // unloaded.
            ReleaseEventHandlers();
        }
        private void UserDataSave(object o, EventArgs s)
        {
            // This saves the same per-user registry state as UnLoad, without notifying any
            // subscribers.
            save_registry.UpdateState(Application.UserAppDataRegistry, RegistryKeyPath);
        }

        /// <summary>
        /// To show the connection message when keyoff happens
        /// </summary>
        public void ShowKeyOffMessage()
        {
            // The message box is modal and uses the localized connection-lost text and title. The
            // caller is blocked until the user presses OK.
            MessageBox.Show(FSPMLocalizedStrings.MSG_ECM_CONN_LOST, FSPMLocalizedStrings.TITLE_FSPM, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void ExportButton_Click(object o, EventArgs s)
        {
            // Export is forwarded to the presenter. With no subscribers, the click does nothing.
            if (_ExportButton != null)
            {
                _ExportButton.Invoke(this, new EventArgs());
            }
        }
		
		/// <summary>
        /// Called when [Reset Button Click].
        /// </summary>
        /// <param name="o">The object.</param>
        /// <param name="s">The event args.</param>
        private void ResetBtn_Click(object o, EventArgs s)
        {
            log.LogVerbose("FSPMFeaturesView, ResetBtn_Click, _ResetButton.Invoke itself as null");
            // The check avoids a NullReferenceException when nothing is subscribed. In that case
            // the click does nothing apart from logging.
            if (_ResetButton != null)
            {
                _ResetButton.Invoke(this, new EventArgs());
            }
            log.LogInformation("FSPMFeaturesView, ResetBtn_Click, _ResetButton have invoked ResetClickHandler");
        }

        /// <summary>
        /// Clean up routine for the GUI component.
        /// </summary>
        /// <param name="disposing">
        /// True if invoked by user code and not by the garbage collector.; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    // A forced collection and finalizer wait only happen when the designer
                    // container exists, and only during an explicit Dispose.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            // The base class is always disposed, whether the call comes from Dispose or from a
            // finalizer.
            base.Dispose(disposing);
        }

        #endregion
    }
}
