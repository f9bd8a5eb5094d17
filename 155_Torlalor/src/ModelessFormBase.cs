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
       
    }

    protected void ModelessFormLifetimeProc(object parent, Torlalor.Insite.AddIns.EDS.Presenter.IEDSPresenter edsPresenter)
    {

    }

    //two key secnario for using this function : 
    //shown as a UTA window, and the language/gauge type has changed
    //shown as inside INSITE window, and UT message come
    private void ResizeAndRelateToWindow()
    {

    }

    public void ResizeView()
    {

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
