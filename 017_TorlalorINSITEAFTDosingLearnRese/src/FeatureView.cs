using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// Main view of the feature: the reset and help buttons and the status area. The presenter
	/// made here listens to the view's events.
	/// </summary>
	[ProgId("Torlalor.AFTDosingLearnResetView.1")]
	[Guid("7749786A-6709-42D5-A6CA-96C749839208")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[System.ComponentModel.DesignerCategory("Form")]
	public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
	{
		#region Fields
		private IFeaturePresenter featurePresenter;
		private ILocalizedStringProvider localizedStrings;
		#endregion

		#region Events
		public event EventHandler OnLoadUIPage;
		public event EventHandler OnUnload;
		public event EventHandler<ModelArgs> SetModel;
		public event EventHandler<InitArgs> OnInit;
		public event EventHandler OnResetClicked;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor; public for COM registration.
		/// </summary>
		public FeatureView()
		{
			InitializeComponent();
			featurePresenter = new FeaturePresenter(this);
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Reads the page's texts from the feature's resource table, then hands the registry key,
		/// the error display and the kernel to the presenter.
		/// </summary>
		protected override void Init(string regKeyPath)
		{
			localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
			localizedStrings.StringTable = FeatureResources.ResourceManager;
			OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
		}

		/// <summary>
		/// The helper is the feature's model; it goes to the presenter.
		/// </summary>
		protected override void SetHelper(object pUnkHelper)
		{
			SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeatureModel>(pUnkHelper)));
		}

		/// <summary>
		/// Called before the page is closed.
		/// </summary>
		protected override void UnLoad()
		{
			OnUnload?.Invoke(this, EventArgs.Empty);
		}

		protected override void DisplayHelp()
		{
			IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
			if (helpProvider != null)
			{
				helpProvider.ShowHelp(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region IHelpInformation Members
		/// <summary>
		/// The page's help topic: the page's own Guid.
		/// </summary>
		Guid IHelpInformation.GUID
		{
			get { return GetType().GUID; }
		}
		#endregion

		#region IFeatureView Members
		public void SetTitle(string title)
		{
			Text = title;
			lblTitle.Text = title;
		}

		public void SetSubtitle(string subTitle)
		{
			lblSubtitle.Text = subTitle;
		}

		public void SetStatusBoxHeading(string statusBoxHeading)
		{
			gbxStatus.Text = statusBoxHeading;
		}

		/// <summary>
		/// Sets the text of the status area.
		/// </summary>
		public void UpdateStatusArea(string status)
		{
			if (InvokeRequired)
			{
				Invoke((MethodInvoker)delegate { UpdateStatusArea(status); });
				return;
			}
			rtbStatus.Text = status;
		}

		public void SetButtonText(string helpButtonText, string resetButtonText)
		{
			btnHelp.Text = helpButtonText;
			btnReset.Text = resetButtonText;
		}

		/// <summary>
		/// The page has no export button: the reset is the one action to disable.
		/// </summary>
		public void DisableUI()
		{
			btnReset.Enabled = false;
		}

		/// <summary>
		/// Tells the user that the reset is actioned only once the key is off.
		/// </summary>
		public void ShowKeyOffMessage()
		{
			MessageBox.Show(this, localizedStrings.GetLocalizedString("KeyOffMessage"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Form Events
		private void FeatureView_Load(object sender, EventArgs e)
		{
			OnLoadUIPage?.Invoke(this, EventArgs.Empty);
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			OnResetClicked?.Invoke(this, EventArgs.Empty);
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			DisplayHelp();
		}
		#endregion
	}
}
