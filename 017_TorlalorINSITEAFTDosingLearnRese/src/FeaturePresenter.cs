using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// Presenter for this feature page: fills the view, keeps the reset off an image connection,
	/// runs the reset through the model and shows its outcome.
	/// </summary>
	public class FeaturePresenter : IFeaturePresenter
	{
		#region Fields
		private IFeatureView featureView;
		private IFeatureModel featureModel;
		private ILocalizedStringProvider localizedStrings;
		private IErrorDisplay errorDisplay;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FeaturePresenter"/> class.
		/// </summary>
		public FeaturePresenter()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FeaturePresenter"/> class, wired to the
		/// view's events.
		/// </summary>
		/// <param name="featureView">The feature view.</param>
		public FeaturePresenter(IFeatureView featureView)
		{
			this.featureView = featureView;
			this.featureView.SetModel += View_SetModel;
			this.featureView.OnInit += View_OnInit;
			this.featureView.OnLoadUIPage += View_OnLoadUIPage;
			this.featureView.OnUnload += View_OnUnload;
			this.featureView.OnResetClicked += View_OnResetClicked;
		}
		#endregion

		#region IFeaturePresenter Members
		/// <summary>
		/// Keeps the error display and reads the feature's texts from its resource table.
		/// </summary>
		public void Init(string regKeyPath, object errorDisplayValue, object kernel)
		{
			errorDisplay = (IErrorDisplay)errorDisplayValue;
			localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
			localizedStrings.StringTable = FeatureResources.ResourceManager;
		}

		/// <summary>
		/// Fills the page. On an image connection there is no ECM to reset: the reset is disabled
		/// and the status area says so.
		/// </summary>
		public void LoadUIPage()
		{
			featureView.SetTitle(GetText("Title"));
			featureView.SetSubtitle(GetText("Subtitle"));
			featureView.SetStatusBoxHeading(GetText("StatusBoxHeading"));
			featureView.SetButtonText(GetText("HelpButton"), GetText("ResetButton"));
			if (featureModel.CheckImageConnection())
			{
				featureView.DisableUI();
				featureView.UpdateStatusArea(GetText("NotAvailableOnImage"));
				return;
			}
			featureView.UpdateStatusArea(GetText("ReadyToReset"));
		}

		/// <summary>
		/// Sets the model and listens to its errors; a null model is ignored.
		/// </summary>
		public void SetModel(IFeatureModel featureModel)
		{
			if (featureModel != null)
			{
				this.featureModel = featureModel;
				this.featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
				this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
			}
		}

		/// <summary>
		/// Stops listening to the view and the model.
		/// </summary>
		public void Unload()
		{
			if (featureModel != null)
			{
				featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
			}
			featureView.SetModel -= View_SetModel;
			featureView.OnInit -= View_OnInit;
			featureView.OnLoadUIPage -= View_OnLoadUIPage;
			featureView.OnUnload -= View_OnUnload;
			featureView.OnResetClicked -= View_OnResetClicked;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Runs the reset. The ECM actions an accepted reset only once the key is off, so the user
		/// is then told to turn it off; a reset it did not accept is reported as failed.
		/// </summary>
		private void PerformReset()
		{
			featureView.UpdateStatusArea(GetText("ResetInProgress"));
			if (featureModel.PerformReset() == FeatureConstants.PositiveResponse)
			{
				featureView.UpdateStatusArea(GetText("ResetComplete"));
				featureView.ShowKeyOffMessage();
			}
			else
			{
				featureView.UpdateStatusArea(GetText("ResetFailed"));
			}
		}

		private string GetText(string id)
		{
			return localizedStrings.GetLocalizedString(id);
		}
		#endregion

		#region Event Handlers
		private void View_SetModel(object sender, ModelArgs e)
		{
			SetModel(e.Model);
		}

		private void View_OnInit(object sender, InitArgs e)
		{
			Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
		}

		private void View_OnLoadUIPage(object sender, EventArgs e)
		{
			LoadUIPage();
		}

		private void View_OnUnload(object sender, EventArgs e)
		{
			Unload();
		}

		private void View_OnResetClicked(object sender, EventArgs e)
		{
			PerformReset();
		}

		/// <summary>
		/// Shows the model's error in the error display.
		/// </summary>
		private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			errorDisplay.Show(string.Format(GetText(e.Error.ToString()), (int)e.Error), GetText("Title"));
		}
		#endregion
	}
}
