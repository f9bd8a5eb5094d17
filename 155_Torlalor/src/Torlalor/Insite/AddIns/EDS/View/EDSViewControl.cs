namespace Torlalor.Insite.AddIns.EDS.View
{
    using Torlalor.Insite.AddIns.EDS.Presenter;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Properties;

    /// <summary>
    /// A UserControl that Displays EDS in INSITE Pro App.
    /// </summary>
    public class EDSViewControl : UserControl
    {
        /// <summary>
        /// EDS Presenter
        /// </summary>
        private IEDSPresenter edsPresenter;      

        /// <summary>
        /// container holds a collection of components. initially empty
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Webbrowser which loads the EDS web page
        /// </summary>
        public WebBrowser EdsBrowser;

        /// <summary>
        /// Constructor for EDS UI User Control
        /// </summary>
        /// <param name="edsPresenter">EDS Presenter</param>
        public EDSViewControl(IEDSPresenter edsPresenter)
        {
            // The presenter is stored before InitializeComponent so it is already set when the
            // DocumentCompleted handler wired there first runs.
            this.edsPresenter = edsPresenter;
            this.InitializeComponent();
        }

        /// <summary>
        /// Intercepts link clicks on the EDS page and opens them in the default browser.
        /// </summary>
        /// <param name="sender">Object refers to sender class</param>
        /// <param name="e">Arguments corresponds to event</param>
        private void LinkClick(object sender, HtmlElementEventArgs e)
        {
            // The click position is mapped back to the element under the mouse, because the
            // handler is attached to the whole body rather than to each link.
            HtmlElement clickedElement = this.EdsBrowser.Document.GetElementFromPoint(e.ClientMousePosition);
            var strEventElementName = clickedElement != null ? clickedElement.GetAttribute("href") : null;
            // Clicks on non-links, links with an empty href and in-page anchor links containing
            // '#' are left for the embedded browser to handle.
            if (string.IsNullOrEmpty(strEventElementName) || strEventElementName.Contains("#"))
            {
                return;
            }

            // Only absolute http, https and mailto addresses are passed to the system browser;
            // relative, malformed or other-scheme targets are ignored here.
            Uri linkUri;
            if (!Uri.TryCreate(strEventElementName, UriKind.Absolute, out linkUri)
                || (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps && linkUri.Scheme != Uri.UriSchemeMailto))
            {
                return;
            }

            // Process.Start with a URI opens it through the shell's default handler, outside the
            // embedded browser.
            System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
        }

        /// <summary>
        /// Prevents all various ways of open up new IE instances
        /// </summary>
        /// <param name="sender">Object refers to sender class</param>
        /// <param name="e">Arguments corresponds to event</param>
        private void EDS_NewWindowEvents(object sender, CancelEventArgs e)
        {
            // Every navigation raised after the page has loaded is cancelled, so the embedded view
            // stays on the loaded page.
            e.Cancel = true;
        }

        /// <summary>
        /// Event that needs to be handled once page is loaded.
        /// </summary>
        /// <param name="sender">sender that called event</param>
        /// <param name="e">Fires when there is document completed</param>
        private void EDS_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The presenter's server error text decides the path taken: a parsable XML body means
            // an error page, anything else means the real page loaded.
            string errorMessage = this.edsPresenter.Servererror();
            if (IsValidXml(errorMessage))
            {
                // On a server error the click and navigation handlers are not attached.
                this.edsPresenter.DisplayErrorMessage(StringIdProvider.EDSServerInternalServerErrorMessageBoxText);                
            }
            else
            {
                // These handlers are attached on every successful DocumentCompleted, so a second
                // completed load adds a second subscription to Navigating.
                EdsBrowser.Navigating += this.EDS_NewWindowEvents;
                EdsBrowser.Document.Body.Click += this.LinkClick;
                return;
            }           
        }

        /// <summary>
        /// Check whether string is Valid *.xml file or not
        /// </summary>
        /// <param name="text">string to be validated XML file</param>
        /// <returns>return true if string is valid XML file</returns>
        private Boolean IsValidXml(string text)
        {
            try
            {
                // The first three characters are dropped before parsing; a string shorter than
                // three characters, or null, throws and counts as not XML.
                string convertedData = text.Substring(3);
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities while
                // checking the text.
                doc.XmlResolver = null;
                doc.LoadXml(convertedData);
                return true;
            } 
            catch
            {                
                // Any exception, including the Substring and parse failures, is treated as "not
                // valid XML".
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">specify managed resources should be disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// Set the User Control to the Properties of the Form
        /// </summary>
        private void InitializeComponent()
        {
            this.EdsBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // EDSViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Dock = DockStyle.Left;
            this.Size = new Size(200, 100);
            this.Name = "EDSViewControl";           
            this.Controls.Add(this.EdsBrowser);
            // 
            // EdsBrowser
            // 
            this.EdsBrowser.Dock = System.Windows.Forms.DockStyle.Left;
            this.EdsBrowser.Location = new System.Drawing.Point(0, 0);
            this.EdsBrowser.Name = "Webbrowser";
            this.EdsBrowser.MinimumSize = new Size(20, 20);
            this.EdsBrowser.Size = new System.Drawing.Size(900, 600);
            this.EdsBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.EDS_DocumentCompleted);
            this.ResumeLayout(false);
        }
        #endregion       
    }
}
