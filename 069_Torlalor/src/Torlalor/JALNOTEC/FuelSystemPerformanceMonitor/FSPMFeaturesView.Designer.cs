using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Torlalor.JALNOTEC.FuelSystemPerformanceMonitor
{
    public sealed partial class FSPMFeaturesView
    {
        /// <summary>
        /// Creates and lays out the page's controls: the title box (logo, title, subtitle), the
        /// instructions with Reset, Export and Help, the engine information and performance monitor
        /// grids (name, value) and the status area. Their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainPanel = new Panel();
            this.TitleGroupBox = new GroupBox();
            this.LogoPictureBox = new PictureBox();
            this.PerformanceMonitorLbl = new Label();
            this.SubTitleTxt = new RichTextBox();
            this.InstructionGroupBox = new GroupBox();
            this.InstructionTxtBx = new RichTextBox();
            this.ResetBtn = new Button();
            this.ExportBtn = new Button();
            this.HelpBtn = new Button();
            this.ShowBtn = new Button();
            this.EngineInformationGroupBox = new GroupBox();
            this.EngineInformationGrid = new C1FlexGrid();
            this.PerformanceMonitorGroupBox = new GroupBox();
            this.PerformanceMonitorGrid = new C1FlexGrid();
            this.StatusGroupBox = new GroupBox();
            this.StatusContent = new RichTextBox();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();

            // title box: logo, title and subtitle
            this.LogoPictureBox.Location = new Point(8, 16);
            this.LogoPictureBox.Size = new Size(48, 48);
            this.PerformanceMonitorLbl.Name = "PerformanceMonitorLbl";
            this.PerformanceMonitorLbl.Location = new Point(64, 16);
            this.PerformanceMonitorLbl.Size = new Size(560, 22);
            this.PerformanceMonitorLbl.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.SubTitleTxt.Name = "SubTitleTxt";
            this.SubTitleTxt.Location = new Point(64, 40);
            this.SubTitleTxt.Size = new Size(560, 24);
            this.SubTitleTxt.ReadOnly = true;
            this.SubTitleTxt.BorderStyle = BorderStyle.None;
            this.TitleGroupBox.Location = new Point(8, 4);
            this.TitleGroupBox.Size = new Size(640, 72);
            this.TitleGroupBox.Controls.AddRange(new Control[] { this.LogoPictureBox, this.PerformanceMonitorLbl, this.SubTitleTxt });

            // instructions, Reset, Export and Help (Show has no text or action on this page)
            this.InstructionTxtBx.Name = "InstructionTxtBx";
            this.InstructionTxtBx.Location = new Point(8, 18);
            this.InstructionTxtBx.Size = new Size(440, 52);
            this.InstructionTxtBx.ReadOnly = true;
            Button[] buttons = { this.ResetBtn, this.ExportBtn, this.HelpBtn, this.ShowBtn };
            string[] names = { "ResetBtn", "ExportBtn", "HelpBtn", "ShowBtn" };
            for (int index = 0; index < buttons.Length; index++)
            {
                buttons[index].Name = names[index];
                buttons[index].Location = new Point(456 + (index % 2) * 90, 18 + (index / 2) * 28);
                buttons[index].Size = new Size(86, 24);
            }
            this.ShowBtn.Visible = false;
            this.ExportBtn.Click += new EventHandler(this.ExportButton_Click);
            this.HelpBtn.Click += new EventHandler(this.HyperLinkButton_Click);
            this.InstructionGroupBox.Location = new Point(8, 80);
            this.InstructionGroupBox.Size = new Size(640, 78);
            this.InstructionGroupBox.Controls.Add(this.InstructionTxtBx);
            this.InstructionGroupBox.Controls.AddRange(buttons);

            // the engine information and performance monitor grids: a header row, name and value
            GroupBox[] boxes = { this.EngineInformationGroupBox, this.PerformanceMonitorGroupBox };
            C1FlexGrid[] grids = { this.EngineInformationGrid, this.PerformanceMonitorGrid };
            for (int index = 0; index < grids.Length; index++)
            {
                grids[index].Name = new[] { "EngineInformationGrid", "PerformanceMonitorGrid" }[index];
                grids[index].Rows.Count = 1;
                grids[index].Rows.Fixed = 1;
                grids[index].Cols.Count = 2;
                grids[index].Cols.Fixed = 0;
                grids[index].AllowEditing = false;
                grids[index].ExtendLastCol = true;
                grids[index].Location = new Point(8, 18);
                grids[index].Size = new Size(624, 100);
                boxes[index].Location = new Point(8, 162 + index * 128);
                boxes[index].Size = new Size(640, 124);
                boxes[index].Controls.Add(grids[index]);
            }

            // status area
            this.StatusContent.Name = "StatusContent";
            this.StatusContent.Location = new Point(8, 18);
            this.StatusContent.Size = new Size(624, 40);
            this.StatusContent.ReadOnly = true;
            this.StatusGroupBox.Location = new Point(8, 418);
            this.StatusGroupBox.Size = new Size(640, 66);
            this.StatusGroupBox.Controls.Add(this.StatusContent);

            // MainPanel
            this.MainPanel.Dock = DockStyle.Fill;
            this.MainPanel.Controls.AddRange(new Control[] { this.TitleGroupBox, this.InstructionGroupBox, this.EngineInformationGroupBox, this.PerformanceMonitorGroupBox, this.StatusGroupBox });

            // FSPMFeaturesView
            this.ClientSize = new Size(656, 492);
            this.Controls.Add(this.MainPanel);
            this.Load += new EventHandler(this.FSPMFeaturesView_Load);
            this.MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The page is shown: the presenter fills it.
        /// </summary>
        private void FSPMFeaturesView_Load(object sender, EventArgs e)
        {
            _OnLoadUIPage?.Invoke(this, e);
        }
    }
}
