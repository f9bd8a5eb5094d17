/*
 * Shows a two-column grid dialog that a caller fills row by row, in which some columns hold links
 * that can be opened. The caller sets the title and OK caption, sizes the grid with SetRowCount,
 * and then writes each row by index with PopulateDialogRowData and SetHyperLink. Mouse-move and
 * click handlers share one rule: a cell counts as a link only when its column's DataType is
 * HyperLink. Hovering such a cell shows a hand cursor and underlines the grid font, and a left
 * click passes the cell text to the shell to open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Diagnostics;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AddIns.CSS.View
{
    public class PredectiveServiceDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid predictiveServicesGrid;
        private System.Windows.Forms.Button okButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="PredectiveServiceDialog"/> class.
        /// </summary>
        public PredectiveServiceDialog()
        {
            //To correct font display issue, it's implemented to set the font inline
            this.Font = new Font("Tahoma" , 8.25F, ((FontStyle)((FontStyle.Regular | FontStyle.Bold))), GraphicsUnit.Point, ((Byte)(0)));

            // The form Font is set before this call and is not assigned again here, so the bold
            // Tahoma stays and the grid takes it on as its ambient font.
            InitializeComponent();

            // Handlers are attached only after InitializeComponent, because the button and grid
            // fields are null until it creates them.
            this.okButton.Click += this.OkButton_Click;
            this.predictiveServicesGrid.MouseClick += this.Grid_MouseClick;
            this.predictiveServicesGrid.MouseMove += this.Grid_MouseMove;
        }

        /// <summary>
        /// Sets the dialog title.
        /// </summary>
        /// <param name="caption">The caption.</param>
        public void SetDialogTitle(string caption)
        {
            this.Text = caption;
        }

        /// <summary>
        /// Sets the caption of OK button.
        /// </summary>
        /// <param name="caption">The caption.</param>
        public void SetOKButtonCaption(string caption)
        {
            this.okButton.Text = caption;
        }

        /// <summary>
        /// Populates the dialog row data.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="isParentNode">if set to <c>true</c> [is parent node].</param>
        /// <param name="column1Text">The column1 text.</param>
        /// <param name="column2Text">The column2 text.</param>
        public void PopulateDialogRowData(int row, bool isParentNode, string column1Text, string column2Text)
        {
           // The row index must already exist in the grid, so SetRowCount has to give it enough
           // rows first.
           this.predictiveServicesGrid.SetData(row, 0, column1Text);
           this.predictiveServicesGrid.SetData(row, 1, column2Text);

            if (true == isParentNode)
            {
                // All parent rows use the style under this one name, and its bold font comes from
                // whatever font the grid has at the time of the call.
                CellStyle style = this.predictiveServicesGrid.Styles.Add("PredectiveServices");
                style.Font = new Font(this.predictiveServicesGrid.Font, FontStyle.Bold);
                this.predictiveServicesGrid.Rows[row].Style = style;
                // Only the border of column 0 is whitened; the border of the second column stays
                // as it is.
                this.RemoveCellBorderColour(row, 0);
            }
        }

        /// <summary>
        /// Removes the cell border colour.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        public void RemoveCellBorderColour(int row, int col)
        {
            CellRange cell = this.predictiveServicesGrid.GetCellRange(row,col);
            // StyleNew gives this single cell its own style, so the border colour change does not
            // reach other cells in the row.
            cell.StyleNew.Border.Color = Color.White;
        }

        /// <summary>
        /// Sets the hyper link.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="hyperlinkText">The hyperlink text.</param>
        public void SetHyperLink(int row, int col, string hyperlinkText)
        {
            // The type is set on the whole column, so every cell in it is treated as a link by the
            // hover and click handlers.
            this.predictiveServicesGrid.Cols[col].DataType = typeof (HyperLink);
            this.predictiveServicesGrid.SetData(row, col, hyperlinkText);
        }

        /// <summary>
        /// Sets the row count.
        /// </summary>
        /// <param name="count">The count.</param>
        public void SetRowCount(int count)
        {
            this.predictiveServicesGrid.Rows.Count = count;
            // The second column is set to 20 pixels wide each time the row count changes.
            this.predictiveServicesGrid.Cols[1].Width = 20;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is already OK, so a ShowDialog caller gets OK after this
            // close.
            this.Close();
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // The font is reset to regular on every move, so the underline lasts only while the
            // pointer is over a link column, and it then covers the whole grid.
            this.predictiveServicesGrid.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
            int row;
            int col;
            HitTestInfo hitInfo = this.predictiveServicesGrid.HitTest();
            row = hitInfo.Row;
            col = hitInfo.Column;
            // Negative indexes mean the pointer is not on a cell, and the cursor is then left
            // unchanged.
            if (row >= 0 && col >= 0)
            {
                // Link cells are recognised by the HyperLink data type that SetHyperLink sets on
                // their column; cells in other columns are treated as plain text.
                if (this.predictiveServicesGrid.Cols[col].DataType == typeof (HyperLink))
                {
                    this.predictiveServicesGrid.Cursor = Cursors.Hand;
                    this.predictiveServicesGrid.Font = new Font(this.predictiveServicesGrid.Font, FontStyle.Underline);
                }
                else
                {
                    this.predictiveServicesGrid.Cursor = Cursors.Default;
                }
            }
        }

        private void Grid_MouseClick(object sender, MouseEventArgs e)
        {
            int row;
            int col;
            HitTestInfo hitInfo = this.predictiveServicesGrid.HitTest();
            row = hitInfo.Row;
            col = hitInfo.Column;
            if (row < 0 || col < 0)
                return;
          
            string link, errorMessage;
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    if (this.predictiveServicesGrid.Cols[col].DataType == typeof (HyperLink))
                    {
                        // The cell text is used as is for the shell target, and UseShellExecute
                        // lets Windows open it with the handler registered for it.
                        link = this.predictiveServicesGrid[row, col].ToString();

                        ProcessStartInfo psinfo = new ProcessStartInfo(link);
                        psinfo.CreateNoWindow = false;
                        psinfo.UseShellExecute = true;

                        Process p = new Process();
                        p.StartInfo = psinfo;
                        p.Start();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure to start the link, for example text the shell cannot resolve, is
                    // logged and shown to the user as a generic message rather than thrown.
                    MessageLog.AddError("PredectiveServiceDialog.Grid_MouseClick", ex.Message);
                    errorMessage = "An error occurred when displaying the selected link";
                    System.Windows.Forms.MessageBox.Show(errorMessage);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okButton = new System.Windows.Forms.Button();
            this.predictiveServicesGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.predictiveServicesGrid)).BeginInit();

            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okButton.BackColor = System.Drawing.SystemColors.Control;
            this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.okButton.Location = new System.Drawing.Point(505, 450);
            this.okButton.Name = "okButton";
            this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.okButton.Size = new System.Drawing.Size(60, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // predictiveServicesGrid
            // 
            this.predictiveServicesGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.predictiveServicesGrid.BackColor = System.Drawing.SystemColors.Window;
            this.predictiveServicesGrid.Cursor = System.Windows.Forms.Cursors.Default;
            this.predictiveServicesGrid.ForeColor = System.Drawing.SystemColors.ControlText;
            this.predictiveServicesGrid.Location = new System.Drawing.Point(6, 20);
            this.predictiveServicesGrid.Name = "predictiveServicesGrid";
            this.predictiveServicesGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.predictiveServicesGrid.Rows.Count = 10;
            this.predictiveServicesGrid.Size = new System.Drawing.Size(560, 380);
            this.predictiveServicesGrid.TabIndex = 2;
            // 
            // PredectiveServiceDialog
            // 
            System.Drawing.SizeF autoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleDimensions = autoScaleDimensions;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(577, 495);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.predictiveServicesGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PredectiveServiceDialog";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Predictive Services";
            ((System.ComponentModel.ISupportInitialize)(this.predictiveServicesGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
