using System.Windows.Forms;

/// <summary>
/// Called with the form and the command code the form notifies its client of.
/// </summary>
public delegate void NotifyClientCallback(ModelessFormBase form, int code);

/// <summary>
/// The form's layout: the EDS web link over the EDS view.
/// </summary>
public partial class ModelessFormBase
{
    private WindowHandling.IWindowHandle parentWindow;

    private LinkLabel linkLabel3;

    /// <summary>
    /// The view showing the EDS page.
    /// </summary>
    public Torlalor.Insite.AddIns.EDS.View.EDSViewControl EdsView { get; private set; }

    private void InitializeComponent()
    {
        this.linkLabel3 = new LinkLabel();
        this.SuspendLayout();
        // 
        // linkLabel3
        // 
        this.linkLabel3.AutoEllipsis = true;
        this.linkLabel3.Dock = DockStyle.Top;
        this.linkLabel3.Height = 24;
        this.linkLabel3.Name = "linkLabel3";
        this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel3_LinkClicked);
        // 
        // ModelessFormBase
        // 
        this.ClientSize = new System.Drawing.Size(900, 624);
        this.Controls.Add(this.linkLabel3);
        this.Name = "ModelessFormBase";
        this.ShowInTaskbar = false;
        this.ResumeLayout(false);
    }
}
