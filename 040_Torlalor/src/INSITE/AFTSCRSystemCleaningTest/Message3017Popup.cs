namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// The warning the page shows while a cleaning test runs (message 3017): its message and the
  /// time remaining, kept up to date until the page closes it.
  /// </summary>
  [System.ComponentModel.DesignerCategory("Form")]
  internal sealed class Message3017Popup : Form
  {
    private readonly Label messageLabel = new Label();
    private readonly Label timeRemainingLabel = new Label();
    private readonly Label timeRemainingValue = new Label();

    public Message3017Popup(string title, string warningMessage, string timeRemaingLabel, string timeRemaingTextValue)
    {
      this.Text = title;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.ClientSize = new Size(360, 120);
      this.messageLabel.Location = new Point(12, 12);
      this.messageLabel.Size = new Size(336, 60);
      this.messageLabel.Text = warningMessage;
      this.timeRemainingLabel.Location = new Point(12, 84);
      this.timeRemainingLabel.Size = new Size(160, 20);
      this.timeRemainingLabel.Text = timeRemaingLabel;
      this.timeRemainingValue.Location = new Point(180, 84);
      this.timeRemainingValue.Size = new Size(160, 20);
      this.timeRemainingValue.Text = timeRemaingTextValue;
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.timeRemainingLabel);
      this.Controls.Add(this.timeRemainingValue);
    }

    /// <summary>
    /// The time remaining shown.
    /// </summary>
    public string TimeRemaining
    {
      get { return this.timeRemainingValue.Text; }
      set { this.timeRemainingValue.Text = value; }
    }
  }
}
