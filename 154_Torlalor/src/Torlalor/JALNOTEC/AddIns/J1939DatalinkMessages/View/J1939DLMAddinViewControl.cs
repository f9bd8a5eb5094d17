/*
 * Shows datalink parameter rows in a WPF FlexGrid hosted inside a Windows Forms user control
 * through an ElementHost. The constructor attaches the control to its parent window by handle,
 * builds the hosting controls, and then creates the grid and sets it as the content of the WPF
 * control. Callers work through the explicit IGridView members: SetupView must run before
 * AddParameterInDataGrid, because it creates the collection the grid binds to. When the Load event
 * fires, a loaded flag is set and ViewLoaded is raised to subscribers registered through
 * IViewEventPublisher.
 */
using C1.WPF.FlexGrid;
using Torlalor.Jalnotec.AddIns.J1939DatalinkMessages.Helper;
using Torlalor.JALNOTEC.CNL.AddInFramework;
using Torlalor.JALNOTEC.CNL.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Collections.ObjectModel;
using ViewContracts;

namespace Torlalor.JALNOTEC.AddIns.J1939DatalinkMessages.View
{
    /// <summary>
    /// This is a UserControl class that shows the datalink messages in a grid.
    /// </summary>
    public class J1939DLMAddinViewControl : UserControl, IGridView, IViewEventPublisher
    {
        int hwndParent;
        /// <summary>
        /// Represents the localization string provider
        /// </summary>
        private ILocalizedStringProvider strings;

        /// <summary>
        /// Represents the datagrid control on the user control
        /// </summary>
        private C1FlexGrid dataGrid;

        /// <summary>
        /// tells us if the control has been loaded
        /// </summary>
        private bool viewLoaded = false;
        /// <summary>
        /// Starts with an empty delegate, so the Load handler can call Invoke without a null check
        /// even when nothing has subscribed.
        /// </summary>
        private event EventHandler ViewLoaded = delegate { };
        /// <summary>
        /// The collection the grid is bound to. It stays null until SetupView runs, so parameters
        /// can only be added after that call.
        /// </summary>
        ObservableCollection<DisplayParameterInformation> iTReconnectEvent;
        private GridLayout gridProperties;
        private IContainer components;
        private ElementHost elementHost1;
        private J1939DLMAddinWPFControl wpfControl;

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="hwndParent">Handle to the parent window.</param>
        /// <param name="configService">Reference to the ConfigServices.</param>
        /// <param name="addinBase">Reference to the AddInBase.</param>
        public J1939DLMAddinViewControl(int hwndParent, CONFIGSERVICELib.IConfigService configService, AddInBase addinBase)
        {
            this.hwndParent = hwndParent;
            // Control.FromHandle returns null when the handle does not belong to a Windows Forms
            // control, and in that case the control gets no parent.
            this.Parent = Control.FromHandle((IntPtr)hwndParent);
            this.InitializeViewComponent(addinBase);
        }
        #endregion
        private void OnJ1939DLMAddinViewControlLoad(object sender, EventArgs e)
        {
            // The flag is set before the event is raised, so handlers that read
            // IsViewLoadedAndVisible already see it as loaded.
            viewLoaded = true;
            ViewLoaded.Invoke(this, EventArgs.Empty);
        }
        void IGridView.SetupView()
        {
            iTReconnectEvent = new ObservableCollection<DisplayParameterInformation>();
            // Because the source is an ObservableCollection, items added later through
            // AddParameterInDataGrid appear in the grid without rebinding.
            dataGrid.ItemsSource = iTReconnectEvent;
        }
        void IGridView.ResizeView()
        {
            // Anchoring all four sides makes the host stretch with the control whenever it is
            // resized.
            elementHost1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
        }

        IntPtr IGridView.Handle { get => this.Handle; }
        AnchorStyles IGridView.Anchor { set => elementHost1.Anchor = value; }
        void IGridView.AddParameterInDataGrid(DisplayParameterInformation parameter)
        {
            iTReconnectEvent.Add(parameter);
        }
        void IGridView.ClearItemSource()
        {
            // Only detaches the grid and leaves the collection as it is. A later SetupView call
            // binds a fresh, empty collection.
            dataGrid.ItemsSource = null;
        }

        /// <summary>
        /// Gets or sets the Grid Property 
        /// </summary>
        GridLayout IGridView.GridProperties { get => gridProperties; set => gridProperties = value; }
        System.Windows.Input.Cursor IGridView.Cursor { set => dataGrid.Cursor = value; }
        /// <summary>
        /// True only when the Load event has fired and the control is currently visible.
        /// </summary>
        bool IGridView.IsViewLoadedAndVisible => viewLoaded && this.Visible;
        void IGridView.AdjustRowHeight()
        {
            for (int i = 0; i < dataGrid.Rows.Count; i++)
            {
                // Sets every row to a fixed height of 20, whatever height it had before.
                dataGrid.Rows[i].Height = 20;
            }
        }
        #region Overridden API Implementations

        /// <summary>
        /// Disposes the user control controls.
        /// </summary>
        /// <param name="disposing">True if disposing; false, otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed here, while child controls such as the element
            // host are disposed by the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Creates the hosting controls of the user control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.elementHost1 = new ElementHost();
            this.wpfControl = new J1939DLMAddinWPFControl();
            this.SuspendLayout();
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Child = this.wpfControl;
            this.Controls.Add(this.elementHost1);
            this.Name = "View";
            this.Size = new System.Drawing.Size(343, 257);
            this.Load += new EventHandler(this.OnJ1939DLMAddinViewControlLoad);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Build the user control by creating and adjusting all controls.
        /// </summary>
        /// <param name="addinBase">Reference to the AddInBase.</param>
        private void InitializeViewComponent(AddInBase addinBase)
        {
            // Must run first, because wpfControl is created there and its Content is set at the
            // end of this method.
            this.InitializeComponent();
            this.dataGrid = new C1FlexGrid();
            this.dataGrid.AlternatingRowBackground = new SolidColorBrush(Color.FromRgb(211, 211, 211));
            // Columns are not created from the properties of DisplayParameterInformation.
            this.dataGrid.AutoGenerateColumns = false;
            this.dataGrid.Cursor = System.Windows.Input.Cursors.Arrow;
            this.dataGrid.Name = "ItemFlexGrid";
            this.dataGrid.SelectionBackground = Brushes.Blue;
            this.dataGrid.SelectionForeground = Brushes.White;
            this.dataGrid.KeyDown += ((sender, e) =>
            {
                // Modifiers must equal Control exactly, so Ctrl+C or Ctrl+X resets the row
                // heights, but Ctrl+Shift+C does not.
                if (Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control && (e.Key == Key.C || e.Key == Key.X))
                {
                    ((IGridView)this).AdjustRowHeight();
                }
            }
            );
            this.wpfControl.Content = this.dataGrid;
        }
        #region IViewEventPublisher
        /// <summary>
        /// Explicit implementation that forwards subscriptions to the private ViewLoaded field
        /// raised in the Load handler.
        /// </summary>
        event EventHandler IViewEventPublisher.ViewLoaded
        {
            add { this.ViewLoaded += value; }
            remove { this.ViewLoaded -= value; }
        }
        #endregion
    }
}
