/*
 * Lists the work-order rows from the first table of one DataSet and, when a work order is
 * selected, lists the image rows of a second DataSet whose WOID text matches. Selecting an image
 * enables OK; OK joins that row's FilePath and FileName into a path, which GetSelectedImagePath
 * returns after ShowWorkOrderDialog ends. SetDataSet fills the lists, so it must be called before
 * the dialog is shown. The kernel, data service and module id are only stored. The constructor
 * sets the texts from the feature's localized resources.
 */
namespace Services
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.HPCR_InjectorSetup;

    /// <summary>
    /// The work-order dialog of the injector setup: lists the work orders and, for the one
    /// chosen, the images saved for it; OK (with an image chosen) closes it, and the image's path
    /// is the one the barcodes are imported from.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2E5F8C61-7D0A-4B39-8C4E-0415A9D3F27C")]
    [ProgId(WorkOrderDialogProgId)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class WorkOrderDialog : Form, IWorkOrderDialog
    {
        /// <summary>
        /// The ProgId the class is registered under for COM; the presenter creates the dialog
        /// through the factory by this id.
        /// </summary>
        public const string WorkOrderDialogProgId = "Torlalor.HPCR_InjectorSetupWorkOrderDialog.1";

        private DataTable workOrders;
        private DataTable images;
        private object kernel;
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService dataService;
        private int moduleId;
        /// <summary>
        /// Stays null until OK is clicked with an image selected.
        /// </summary>
        private string selectedImagePath;

        public WorkOrderDialog()
        {
            InitializeComponent();
            ILocalizedStringProvider localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
            Text = localizedStrings.GetLocalizedString("WorkOrderDialogTitle");
            lblWorkOrders.Text = localizedStrings.GetLocalizedString("WorkOrdersLabel");
            lblImages.Text = localizedStrings.GetLocalizedString("ImagesLabel");
            btnOk.Text = localizedStrings.GetLocalizedString("OkButtonText");
            btnCancel.Text = localizedStrings.GetLocalizedString("CancelButtonText");
        }

        #region IWorkOrderDialog Members

        /// <summary>
        /// The work orders (their first table: WOID, Name, CustomerName ...) and their images
        /// (WOID, ImageName, FileName, FilePath).
        /// </summary>
        public void SetDataSet(DataSet workOrderDataSet, DataSet imageDataSet)
        {
            // A null or tableless DataSet becomes an empty table, so the loops below and the
            // selection handler find no rows instead of failing on null.
            workOrders = workOrderDataSet != null && workOrderDataSet.Tables.Count > 0 ? workOrderDataSet.Tables[0] : new DataTable();
            images = imageDataSet != null && imageDataSet.Tables.Count > 0 ? imageDataSet.Tables[0] : new DataTable();
            lstWorkOrders.Items.Clear();
            foreach (DataRow workOrder in workOrders.Rows)
            {
                // Empty fields are dropped before joining, so WOID "17", Name "" and CustomerName
                // "North Depot" give "17 - North Depot" with no doubled separator.
                lstWorkOrders.Items.Add(new Item(workOrder, string.Join(" - ", new[] { Field(workOrder, "WOID"), Field(workOrder, "Name"), Field(workOrder, "CustomerName") }.Where(text => text.Length > 0))));
            }
            lstImages.Items.Clear();
        }

        public void SetKernel(object kernel)
        {
            this.kernel = kernel;
        }

        public void SetDataService(Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService dataService)
        {
            this.dataService = dataService;
        }

        public void SetCurrentModuleId(int moduleId)
        {
            this.moduleId = moduleId;
        }

        public DialogResult ShowWorkOrderDialog()
        {
            // Cleared on every show, so after Cancel no path from an earlier OK is returned.
            selectedImagePath = null;
            return ShowDialog();
        }

        public string GetSelectedImagePath()
        {
            return selectedImagePath;
        }

        #endregion

        private static string Field(DataRow row, string column)
        {
            // A missing column gives empty text, and so does a DBNull value through
            // Convert.ToString.
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column], CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// The images of the work order chosen.
        /// </summary>
        private void lstWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstImages.Items.Clear();
            Item workOrder = lstWorkOrders.SelectedItem as Item;
            if (workOrder != null)
            {
                string id = Field(workOrder.Row, "WOID");
                // WOIDs are compared as their current-culture text, so a numeric id in one table
                // matches the same id stored as a string in the other.
                foreach (DataRow image in images.Rows.Cast<DataRow>().Where(image => Field(image, "WOID") == id))
                {
                    string name = Field(image, "ImageName");
                    // An image with no ImageName is listed by its FileName.
                    lstImages.Items.Add(new Item(image, name.Length > 0 ? name : Field(image, "FileName")));
                }
            }
            // Refilling the list drops any image selection, so OK stays off until an image is
            // chosen again.
            btnOk.Enabled = false;
        }

        private void lstImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = lstImages.SelectedItem != null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Item image = (Item)lstImages.SelectedItem;
            // Path.Combine of FilePath "D:\Images" and FileName "a.jpg" gives "D:\Images\a.jpg";
            // an empty FilePath leaves the file name alone.
            selectedImagePath = Path.Combine(Field(image.Row, "FilePath"), Field(image.Row, "FileName"));
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK to
            // ShowWorkOrderDialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A row of the work orders or images, listed by its text.
        /// </summary>
        private sealed class Item
        {
            public Item(DataRow row, string text)
            {
                Row = row;
                Text = text;
            }

            public DataRow Row { get; private set; }

            public string Text { get; private set; }

            /// <summary>
            /// The ListBox shows each item through ToString, so the item shows its text while
            /// keeping its row for later lookups.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
