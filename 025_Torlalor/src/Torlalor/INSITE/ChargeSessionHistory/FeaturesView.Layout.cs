namespace Torlalor.INSITE.ChargeSessionHistory
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// The page's header (title and subtitle) and its top panel (a group box and the button),
  /// which the designer names as the page base's and the page base has not, and the layout the
  /// designer leaves to its resources (the build takes string resources only).
  /// </summary>
  public sealed partial class FeaturesView
  {
    private readonly Panel panelHeader = new Panel { Dock = DockStyle.Top };
    private readonly Label lblTitle = new Label { Name = "lblTitle", AutoSize = true, Location = new Point(8, 4), Font = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold) };
    private readonly Label lblSubTitle = new Label { Name = "lblSubTitle", AutoSize = true, Location = new Point(8, 24) };
    private readonly Panel panelBodyTop = new Panel { Dock = DockStyle.Top, Height = 36 };
    private readonly GroupBox gboxTopLeft = new GroupBox { Dock = DockStyle.Left, Width = 0 };

    /// <summary>
    /// Puts the header and the top panel on the page above the body, which the parameters group
    /// tops and the log group and its grid fill; the logo top right.
    /// </summary>
    private void LayOutPage()
    {
      ClientSize = new Size(800, 560);
      panelHeader.Controls.Add(lblTitle);
      panelHeader.Controls.Add(lblSubTitle);
      panelBodyTop.Controls.Add(gboxTopLeft);
      Controls.Add(panelBodyTop);
      Controls.Add(panelHeader);
      btnClear.SetBounds(8, 6, 75, 24);
      pictureBoxLogo.SetBounds(724, 4, 72, 34);
      gboxParams.Dock = DockStyle.Top;
      gboxParams.Height = 90;
      label1.Location = new Point(8, 18);
      richTextBox1.SetBounds(8, 36, 780, 46);
      gboxLog.Dock = DockStyle.Fill;
      flexGridLog.Dock = DockStyle.Fill;
      panelBody.Dock = DockStyle.Fill;
      // Docking goes from the last control to the first: a filling one is brought to the front.
      panelBody.BringToFront();
      gboxLog.BringToFront();
    }
  }
}
