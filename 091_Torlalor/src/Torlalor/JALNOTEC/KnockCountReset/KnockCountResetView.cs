using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using VSPrinter8Lib;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// The knock count reset page: the knock count of each cylinder of both banks, the knock derate
    /// and the present and previous heavy knock derate counts of both banks, the reset buttons
    /// (knock counts, knock derate, left and right bank heavy knock derate counts), Instructions
    /// and the status; the context menu and the shell's print toolbar print the values. It raises
    /// its events to its presenter, which it makes itself.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B613294A-21C3-438E-945F-462EB09AFE9B")]
    [ProgId("Torlalor.KnockCountResetView.1")]
    [DesignerCategory("Form")]
    public partial class KnockCountResetView : ECMPropertyPage, IKnockCountResetView
    {
        /// <summary>
        /// The knock derate grid's rows: the knock derate, then the heavy knock derate count of a
        /// count type (present, previous).
        /// </summary>
        private const int KnockDerateRow = 1;
        private const int FirstHDKCountRow = 2;

        private readonly IKnockCountResetPresenter presenter;
        private ILocalizedStringProvider stringProvider;

        /// <summary>
        /// The cylinders of each bank the knock count grid shows.
        /// </summary>
        private readonly long[] cylinders = new long[2];

        public KnockCountResetView()
        {
            InitializeComponent();
            presenter = new KnockCountResetPresenter(this);
        }

        #region IKnockCountResetView events

        public event Action OnUnload;

        public event Action<IKnockCountResetModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action OnContextMenuPrint;

        public event Action<object, string, int, VSPrinter, int> OnFeaturePrint;

        public event Action OnKnockCountReset;

        public event Action OnKnockDerateReset;

        public event Action OnShowInstructionsDialog;

        public event Action OnLoadUIPage;

        #endregion

        #region Page overrides

        /// <summary>
        /// Sets the page's texts, then hands the registry key, the error display and the kernel,
        /// and after them the helper (the feature's model), to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            stringProvider = LocalizedStringProvider.FromResourceManager(KnockCountResetConstants.ResourceBaseName, typeof(KnockCountResetView).Assembly);
            SetTexts();
            OnInit?.Invoke(regKeyPath, errorDisplay as IErrorDisplay, Kernel);
            SetModel?.Invoke(GetDocument<IKnockCountResetModel>(Helper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        protected override void CanPrint(out bool bCanPrint)
        {
            bCanPrint = mnuPrint.Enabled;
        }

        /// <summary>
        /// The shell's print toolbar: the presenter prints the values of the page's ECM.
        /// </summary>
        protected override void Print(bool bPrompt)
        {
            FeaturePrint(false);
        }

        protected override void CanPrintPreview(out bool bCanPrint)
        {
            bCanPrint = mnuPrint.Enabled;
        }

        protected override void PrintPreview()
        {
            FeaturePrint(true);
        }

        #endregion

        #region IKnockCountResetView

        /// <summary>
        /// A row a cylinder, up to the bank with the most; a bank's cells past its cylinders stay
        /// empty.
        /// </summary>
        public void SetApplicationCylinderCount(long applicationCylinderCountA, long applicationCylinderCountB)
        {
            cylinders[KnockCountResetConstants.BankA] = applicationCylinderCountA;
            cylinders[KnockCountResetConstants.BankB] = applicationCylinderCountB;
            int rows = (int)Math.Max(applicationCylinderCountA, applicationCylinderCountB);
            gridKnockCounts.Rows.Count = rows + 1;
            for (int cylinder = 1; cylinder <= rows; cylinder++)
            {
                gridKnockCounts[cylinder, 0] = cylinder.ToString(CultureInfo.InvariantCulture);
                gridKnockCounts[cylinder, 1] = null;
                gridKnockCounts[cylinder, 2] = null;
            }
        }

        public void UpdateKnockCountText(int cylinder, int bank, string value)
        {
            SetKnockCount(cylinder, bank, value);
        }

        public void SetStatus(string status)
        {
            rtbStatus.Text = status;
        }

        public void ChangeStateOfKnockCountResetButton(bool state)
        {
            btnKnockCountReset.Enabled = state;
        }

        public void ChangeStateOfKnockDerateResetButton(bool state)
        {
            btnKnockDerateReset.Enabled = state;
        }

        public void ChangeStateOfLeftBankHKDCountButton(bool state)
        {
            btnLeftBankHKDCountReset.Enabled = state;
        }

        public void ChangeStateOfRightBankHKDCountButton(bool state)
        {
            btnRightBankHKDCountReset.Enabled = state;
        }

        public void SetKnockCountText(int cylinder, int bank, string value)
        {
            SetKnockCount(cylinder, bank, value);
        }

        public void SetHDKCountText(int countType, int bank, string value)
        {
            gridKnockDerate[FirstHDKCountRow + countType, bank + 1] = value;
        }

        public void UpdateHDKCountText(int countType, int bank, string value)
        {
            gridKnockDerate[FirstHDKCountRow + countType, bank + 1] = value;
        }

        public void ResetCurrentKnockCountColumn(int cylinder, int bank, string value)
        {
            SetKnockCount(cylinder, bank, value);
        }

        public void SetKnockDerateText(int bank, string value)
        {
            gridKnockDerate[KnockDerateRow, bank + 1] = value;
        }

        public void ResetKnockDerateText(int bank, double value)
        {
            gridKnockDerate[KnockDerateRow, bank + 1] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Tells the user that the knock derate reset takes effect once the key has been off.
        /// </summary>
        public void ShowKeyOffMessage()
        {
            MessageBox.Show(this, GetText("KeyOffMessage"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The page is closing: nothing is reset or printed from it any more.
        /// </summary>
        public void UIUnload()
        {
            ContextMenuStrip = null;
            btnKnockCountReset.Enabled = false;
            btnKnockDerateReset.Enabled = false;
            btnLeftBankHKDCountReset.Enabled = false;
            btnRightBankHKDCountReset.Enabled = false;
        }

        /// <summary>
        /// Nothing to print: the context menu's print and the print toolbar are off.
        /// </summary>
        public void DisableContextMenu()
        {
            mnuPrint.Enabled = false;
        }

        #endregion

        #region Private methods

        private void SetTexts()
        {
            Text = GetText("Title");
            lblTitle.Text = GetText("Title");
            lblSubtitle.Text = GetText("Subtitle");
            gbxKnockCounts.Text = GetText("KnockCountsHeader");
            gbxKnockDerate.Text = GetText("KnockDerateHeader");
            gbxStatus.Text = GetText("StatusHeader");
            gridKnockCounts[0, 0] = GetText("CylinderColumn");
            gridKnockCounts[0, 1] = GetText("BankAColumn");
            gridKnockCounts[0, 2] = GetText("BankBColumn");
            gridKnockDerate[0, 1] = GetText("BankAColumn");
            gridKnockDerate[0, 2] = GetText("BankBColumn");
            gridKnockDerate[KnockDerateRow, 0] = GetText("KnockDerateRow");
            gridKnockDerate[FirstHDKCountRow + KnockCountResetConstants.PresentCount, 0] = GetText("PresentCountRow");
            gridKnockDerate[FirstHDKCountRow + KnockCountResetConstants.PreviousCount, 0] = GetText("PreviousCountRow");
            btnKnockCountReset.Text = GetText("KnockCountResetButton");
            btnKnockDerateReset.Text = GetText("KnockDerateResetButton");
            btnLeftBankHKDCountReset.Text = GetText("LeftBankResetButton");
            btnRightBankHKDCountReset.Text = GetText("RightBankResetButton");
            btnInstructions.Text = GetText("InstructionsButton");
            mnuPrint.Text = GetText("PrintMenu");
        }

        /// <summary>
        /// A cylinder's knock count on a bank; a cylinder the bank does not have is not shown.
        /// </summary>
        private void SetKnockCount(int cylinder, int bank, string value)
        {
            if (cylinder >= 1 && cylinder <= cylinders[bank] && cylinder < gridKnockCounts.Rows.Count)
            {
                gridKnockCounts[cylinder, bank + 1] = value;
            }
        }

        /// <summary>
        /// Hands the print toolbar's call to the presenter, with the page's kernel, connection and
        /// ECU and a printer for the page's document. The page prints its one feature (id 0).
        /// </summary>
        private void FeaturePrint(bool preview)
        {
            var helper = Helper as Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPageHelper;
            if (helper == null)
            {
                return;
            }
            OnFeaturePrint?.Invoke(Kernel, helper.ConnectionId.ToString(CultureInfo.InvariantCulture), helper.ModuleId,
                new VSPrinter { DocName = Text, Preview = preview }, 0);
        }

        private string GetText(string id)
        {
            return stringProvider == null ? id : stringProvider.GetLocalizedString(id);
        }

        #endregion

        #region Control events

        private void KnockCountResetView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnKnockCountReset_Click(object sender, EventArgs e)
        {
            OnKnockCountReset?.Invoke();
        }

        private void btnKnockDerateReset_Click(object sender, EventArgs e)
        {
            OnKnockDerateReset?.Invoke();
        }

        private void btnLeftBankHKDCountReset_Click(object sender, EventArgs e)
        {
            presenter.OnLeftBankHKDCountReset();
        }

        private void btnRightBankHKDCountReset_Click(object sender, EventArgs e)
        {
            presenter.OnRightBankHKDCountReset();
        }

        private void btnInstructions_Click(object sender, EventArgs e)
        {
            OnShowInstructionsDialog?.Invoke();
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            OnContextMenuPrint?.Invoke();
        }

        #endregion
    }
}
