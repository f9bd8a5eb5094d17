using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    public sealed partial class TestView
    {
        /// <summary>
        /// The height of the input grid's rows; the combo boxes sit over the value cells.
        /// </summary>
        private const int InputRowHeight = 24;

        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxInputs;
        private C1FlexGrid inputGrid;
        private ComboBox cmbSet1;
        private ComboBox cmbSet2;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxInputs = new GroupBox();
            this.inputGrid = new C1FlexGrid();
            this.cmbSet1 = new ComboBox();
            this.cmbSet2 = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)this.inputGrid).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxInputs.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 84);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxInputs: the fan sets (name, mode) under the header row, a combo box over each
            // mode cell
            this.inputGrid.Location = new Point(8, 20);
            this.inputGrid.Size = new Size(608, 80);
            this.inputGrid.Rows.Count = TestConstants.Cooling_Fan_Set_2_Row + 1;
            this.inputGrid.Rows.DefaultSize = InputRowHeight;
            this.inputGrid.Cols.Count = TestConstants.ValueColumnIndex + 1;
            this.inputGrid.Cols.Fixed = 0;
            this.inputGrid.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.inputGrid.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.inputGrid.StartEdit += new RowColEventHandler(this.inputGrid_BeforeColEdit);
            this.cmbSet1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSet1.Location = new Point(301, TestConstants.Cooling_Fan_Set_1_Row * InputRowHeight + 1);
            this.cmbSet1.Size = new Size(198, InputRowHeight - 2);
            this.cmbSet1.SelectedIndexChanged += new System.EventHandler(this.cmbSet_SelectedIndexChanged);
            this.cmbSet2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSet2.Location = new Point(301, TestConstants.Cooling_Fan_Set_2_Row * InputRowHeight + 1);
            this.cmbSet2.Size = new Size(198, InputRowHeight - 2);
            this.cmbSet2.SelectedIndexChanged += new System.EventHandler(this.cmbSet_SelectedIndexChanged);
            this.inputGrid.Controls.Add(this.cmbSet1);
            this.inputGrid.Controls.Add(this.cmbSet2);
            this.gbxInputs.Location = new Point(8, 180);
            this.gbxInputs.Size = new Size(624, 108);
            this.gbxInputs.Controls.Add(this.inputGrid);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxInputs);

            // TestView
            this.ClientSize = new Size(640, 296);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.inputGrid).EndInit();
            this.gbxInputs.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
