using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Main view of the feature: the instructions (with Show, which shows them whole), the reset
	/// and help buttons and the status area. The presenter made here listens to the view's events.
	/// </summary>
	[ProgId("Torlalor.BatteryPackIsolationResetView.1")]
	[Guid("8AADD5E7-8BBD-4A8C-A0E7-98F696FCB8BF")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[System.ComponentModel.DesignerCategory("Form")]
	public partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
	{
		#region Fields
		private IFeaturesPresenter featurePresenter;
		private ILocalizedStringProvider localizedStrings;
		#endregion

		#region Events
		public event EventHandler OnLoadUIPage;
		public event EventHandler OnUnload;
		public event EventHandler<ModelArgs> SetModel;
		public event EventHandler<InitArgs> OnInit;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor; public for COM registration.
		/// </summary>
		public FeaturesView()
		{
			InitializeComponent();
			featurePresenter = new FeaturesPresenter(this);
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
			localizedStrings.StringTable = FeaturesResources.ResourceManager;
			OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
		}

		/// <summary>
		/// The helper is the feature's model; it goes to the presenter.
		/// </summary>
		protected override void SetHelper(object pUnkHelper)
		{
			SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeaturesModel>(pUnkHelper)));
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

		#region IFeaturesView Members
		public void SetTitle(string title)
		{
			Text = title;
			lblTitle.Text = title;
		}

		public void SetSubtitle(string subTitle)
		{
			lblSubtitle.Text = subTitle;
		}

		public void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText)
		{
			btnHelp.Text = helpButtonText;
			btnReset.Text = resetButtonText;
			btnShow.Text = showButtonText;
		}

		/// <summary>
		/// Disables the page's actions: the reset and the instructions.
		/// </summary>
		public void DisableUI()
		{
			gbxInstructions.Enabled = false;
			btnReset.Enabled = false;
		}

		public void InitializeUI(string instructionsGridHeader, string instructionText, string statusText)
		{
			gbxInstructions.Text = instructionsGridHeader;
			rtbInstructions.Text = instructionText;
			gbxStatus.Text = statusText;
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

		/// <summary>
		/// Tells the user that the reset is actioned only once the key is off.
		/// </summary>
		public void ShowKeyOffMessage()
		{
			MessageBox.Show(this, localizedStrings.GetLocalizedString("KeyOffMessage"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public void DisableResetBtn()
		{
			btnReset.Enabled = false;
		}
		#endregion

		#region Form Events
		private void FeaturesView_Load(object sender, EventArgs e)
		{
			OnLoadUIPage?.Invoke(this, EventArgs.Empty);
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			featurePresenter.OnResetFeature();
		}

		/// <summary>
		/// Shows the instructions whole, as the box on the page may cut them off.
		/// </summary>
		private void btnShow_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, rtbInstructions.Text, gbxInstructions.Text, MessageBoxButtons.OK);
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			DisplayHelp();
		}
		#endregion
	}
}
