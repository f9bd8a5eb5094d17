using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Versioning;

public partial class ModelessFormBase : Form
{
    private NotifyClientCallback fNotifyClientCallback = null;   // client callback function
    private int m_nCode;                                         // command code

    /// <summary>
    /// Stores the code before invoking the callback. The callback field is only ever assigned null
    /// here, so the call throws unless something else sets it first.
    /// </summary>
    protected void NotifyClient(int code)
    {
        m_nCode = code;
        fNotifyClientCallback(this, code);
    }

    public ModelessFormBase() : base() { }

    public void ShowForm(int parentHndle,
         Torlalor.Insite.AddIns.EDS.Presenter.IEDSPresenter edsPresenter)
    {
        ModelessFormLifetimeProc(new WindowHandling.WindowHandle(new System.IntPtr(parentHndle)), edsPresenter);
    }

    /// <summary>
    /// Builds the EDS view inside the parent window (an IWindowHandle) and shows it there until the
    /// parent window goes.
    /// </summary>
    protected void ModelessFormLifetimeProc(object parent, Torlalor.Insite.AddIns.EDS.Presenter.IEDSPresenter edsPresenter)
    {
        InitializeComponent();
        EdsView = new Torlalor.Insite.AddIns.EDS.View.EDSViewControl(edsPresenter) { Dock = DockStyle.Fill };
        Controls.Add(EdsView);
        EdsView.BringToFront();
        parentWindow = (WindowHandling.IWindowHandle)parent;
        parentWindow.Activate();
        ResizeAndRelateToWindow();
        Show();
        FormClosed += delegate { parentWindow.Release(); };
    }

    //two key secnario for using this function : 
    //shown as a UTA window, and the language/gauge type has changed
    //shown as inside INSITE window, and UT message come
    private void ResizeAndRelateToWindow()
    {
        Control parent = Control.FromHandle(parentWindow.Handle);
        if (parent != null)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Parent = parent;
            Dock = DockStyle.Fill;
        }
    }

    public void ResizeView()
    {
        ResizeAndRelateToWindow();
    }

    /// <summary>
    /// Shows the EDS web link (none: the ECM is not connected) and opens its page in the view.
    /// </summary>
    public void ShowLink(string link)
    {
        if (InvokeRequired)
        {
            // The kernel reports a lost connection on its own thread.
            BeginInvoke(new System.Action<string>(ShowLink), link);
            return;
        }
        const string scheme = "https://";
        linkLabel3.Text = link == null ? string.Empty : link.StartsWith(scheme, System.StringComparison.OrdinalIgnoreCase) ? link.Substring(scheme.Length) : link;
        EdsView.EdsBrowser.Navigate(link ?? "about:blank");
    }

    /// <summary>
    /// Prefixes the label text with https, so the label must hold a host and path without a scheme,
    /// or the result gets a doubled scheme.
    /// </summary>
    private void LinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        string target = "https://" + linkLabel3.Text;
        // Launches the link through the shell's default handler.
        System.Diagnostics.Process.Start(target);
    }
}
