namespace Torlalor.INSITE.AFTSCRSystemCleaningTest;

using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

public sealed partial class TestView
{
    private Label titleLabel;
    private Label subtitleLabel;
    private Button btnStart;
    private Button btnStop;
    private Label timeRemainingLabel;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusStripLabel;

    /// <summary>
    /// Creates and lays out the page's controls: the aftertreatment choice with Start and Stop,
    /// the status of each aftertreatment (with the time remaining), the monitor grid and the grid
    /// of each aftertreatment; their texts come from the presenter.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.titleLabel = new Label();
        this.subtitleLabel = new Label();
        this.aftSelectionLabel = new Label();
        this.aftComboBox = new ComboBox();
        this.btnStart = new Button();
        this.btnStop = new Button();
        this.statusGroupBox = new GroupBox();
        this.statusRichTextBox = new RichTextBox();
        this.timeRemainingLabel = new Label();
        this.aft2StatusGroupBox = new GroupBox();
        this.aft2StatusRichTextBox = new RichTextBox();
        this.monitorsGroupBox = new GroupBox();
        this.monitorGrid = new C1FlexGrid();
        this.aft1GroupBox = new GroupBox();
        this.aft1Grid = new C1FlexGrid();
        this.aft2GroupBox = new GroupBox();
        this.aft2Grid = new C1FlexGrid();
        this.statusStrip = new StatusStrip();
        this.statusStripLabel = new ToolStripStatusLabel();
        this.SuspendLayout();

        this.titleLabel.Location = new Point(8, 8);
        this.titleLabel.Size = new Size(628, 20);
        this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
        this.subtitleLabel.Location = new Point(8, 30);
        this.subtitleLabel.Size = new Size(628, 20);

        this.aftSelectionLabel.Location = new Point(8, 58);
        this.aftSelectionLabel.Size = new Size(180, 20);
        this.aftComboBox.Location = new Point(192, 55);
        this.aftComboBox.Size = new Size(200, 21);
        this.aftComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.aftComboBox.SelectedIndexChanged += new System.EventHandler(this.OnLoadComboBox);
        this.btnStart.Location = new Point(420, 54);
        this.btnStart.Size = new Size(100, 24);
        this.btnStart.Enabled = false;
        this.btnStart.Click += (sender, e) => this.StartTest();
        this.btnStop.Location = new Point(528, 54);
        this.btnStop.Size = new Size(100, 24);
        this.btnStop.Enabled = false;
        this.btnStop.Click += (sender, e) => this.StopTest();

        this.statusRichTextBox.Location = new Point(8, 20);
        this.statusRichTextBox.Size = new Size(294, 50);
        this.statusRichTextBox.ReadOnly = true;
        this.timeRemainingLabel.Location = new Point(8, 74);
        this.timeRemainingLabel.Size = new Size(294, 20);
        this.statusGroupBox.Location = new Point(8, 84);
        this.statusGroupBox.Size = new Size(310, 100);
        this.statusGroupBox.Controls.Add(this.statusRichTextBox);
        this.statusGroupBox.Controls.Add(this.timeRemainingLabel);
        this.aft2StatusRichTextBox.Location = new Point(8, 20);
        this.aft2StatusRichTextBox.Size = new Size(294, 70);
        this.aft2StatusRichTextBox.ReadOnly = true;
        this.aft2StatusGroupBox.Location = new Point(326, 84);
        this.aft2StatusGroupBox.Size = new Size(310, 100);
        this.aft2StatusGroupBox.Controls.Add(this.aft2StatusRichTextBox);

        this.monitorGrid.Location = new Point(8, 20);
        this.monitorGrid.Size = new Size(612, 124);
        this.monitorsGroupBox.Location = new Point(8, 190);
        this.monitorsGroupBox.Size = new Size(628, 152);
        this.monitorsGroupBox.Controls.Add(this.monitorGrid);
        this.aft1Grid.Location = new Point(8, 20);
        this.aft1Grid.Size = new Size(294, 92);
        this.aft1GroupBox.Location = new Point(8, 348);
        this.aft1GroupBox.Size = new Size(310, 120);
        this.aft1GroupBox.Controls.Add(this.aft1Grid);
        this.aft2Grid.Location = new Point(8, 20);
        this.aft2Grid.Size = new Size(294, 92);
        this.aft2GroupBox.Location = new Point(326, 348);
        this.aft2GroupBox.Size = new Size(310, 120);
        this.aft2GroupBox.Controls.Add(this.aft2Grid);
        foreach (C1FlexGrid grid in new[] { this.monitorGrid, this.aft1Grid, this.aft2Grid })
        {
            grid.Rows.Count = 1;
            grid.Cols.Count = 3;
            grid.Cols[TestConstants.NameColumnIndex].Width = grid == this.monitorGrid ? 320 : 140;
            grid.Cols[TestConstants.ValueColumnIndex].Width = grid == this.monitorGrid ? 180 : 90;
            grid.Cols[TestConstants.UnitsColumnIndex].Width = grid == this.monitorGrid ? 100 : 60;
            grid.AllowEditing = false;
        }

        this.statusStrip.Items.Add(this.statusStripLabel);

        this.ClientSize = new Size(644, 500);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.subtitleLabel);
        this.Controls.Add(this.aftSelectionLabel);
        this.Controls.Add(this.aftComboBox);
        this.Controls.Add(this.btnStart);
        this.Controls.Add(this.btnStop);
        this.Controls.Add(this.statusGroupBox);
        this.Controls.Add(this.aft2StatusGroupBox);
        this.Controls.Add(this.monitorsGroupBox);
        this.Controls.Add(this.aft1GroupBox);
        this.Controls.Add(this.aft2GroupBox);
        this.Controls.Add(this.statusStrip);
        this.Load += new System.EventHandler(this.TestView_Load);
        this.ResumeLayout(false);
    }
}
