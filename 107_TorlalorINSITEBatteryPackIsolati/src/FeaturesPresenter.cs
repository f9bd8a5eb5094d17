using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Presenter for this feature page: fills the view with its texts and instructions, keeps the
	/// reset off a connection that reaches no ECM, runs the reset through the model and shows its
	/// outcome.
	/// </summary>
	public class FeaturesPresenter : IFeaturesPresenter
	{
		#region Fields
		private IFeaturesView featureView;
		private IFeaturesModel featureModel;
		private ILocalizedStringProvider localizedStrings;
		private IErrorDisplay errorDisplay;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
		/// </summary>
		public FeaturesPresenter()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FeaturesPresenter"/> class, wired to the
		/// view's events.
		/// </summary>
		/// <param name="featureView">The feature view.</param>
		public FeaturesPresenter(IFeaturesView featureView)
		{
			this.featureView = featureView;
			this.featureView.SetModel += View_SetModel;
			this.featureView.OnInit += View_OnInit;
			this.featureView.OnLoadUIPage += View_OnLoadUIPage;
			this.featureView.OnUnload += View_OnUnload;
		}
		#endregion

		#region IFeaturesPresenter Members
		/// <summary>
		/// Keeps the error display and reads the feature's texts from its resource table.
		/// </summary>
		public void Init(string regKeyPath, object errorDisplayValue, object kernel)
		{
			errorDisplay = (IErrorDisplay)errorDisplayValue;
			localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
			localizedStrings.StringTable = FeaturesResources.ResourceManager;
		}

		/// <summary>
		/// Fills the page. On a connection that reaches no ECM (an image, none) there is nothing to
		/// reset: the page is disabled and the status area says so.
		/// </summary>
		public void LoadUIPage()
		{
			featureView.SetTitle(GetText("Title"));
			featureView.SetSubtitle(GetText("Subtitle"));
			featureView.SetButtonText(GetText("HelpButton"), GetText("ResetButton"), GetText("ShowButton"));
			featureView.InitializeUI(GetText("InstructionsHeader"), GetText("Instructions"), GetText("StatusHeader"));
			if (!IsConnectedToECM())
			{
				featureView.DisableUI();
				featureView.UpdateStatusArea(GetText("NotAvailableOnConnection"));
				return;
			}
			featureView.UpdateStatusArea(GetText("ReadyToReset"));
		}

		/// <summary>
		/// Sets the model and listens to its errors; a null model is ignored.
		/// </summary>
		public void SetModel(IFeaturesModel featureModel)
		{
			if (featureModel != null)
			{
				this.featureModel = featureModel;
				this.featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
				this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
				this.featureModel.ErrorOccurredInOperation -= FeatureModel_ErrorOccurredInOperation;
				this.featureModel.ErrorOccurredInOperation += FeatureModel_ErrorOccurredInOperation;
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
				featureModel.ErrorOccurredInOperation -= FeatureModel_ErrorOccurredInOperation;
			}
			featureView.SetModel -= View_SetModel;
			featureView.OnInit -= View_OnInit;
			featureView.OnLoadUIPage -= View_OnLoadUIPage;
			featureView.OnUnload -= View_OnUnload;
		}

		/// <summary>
		/// Runs the reset. The ECM actions an accepted reset once the key is off: the reset button
		/// is disabled and the user is told to turn the key off. A reset the ECM did not accept is
		/// reported with its exit code and may be tried again.
		/// </summary>
		public void OnResetFeature()
		{
			featureView.UpdateStatusArea(GetText("ResetInProgress"));
			int result = featureModel.ExecuteOperation();
			if (result == FeaturesConstants.OperationSuccess)
			{
				featureView.UpdateStatusArea(GetText("ResetComplete"));
				featureView.DisableResetBtn();
				featureView.ShowKeyOffMessage();
			}
			else
			{
				featureView.UpdateStatusArea(string.Format(GetText("ResetFailed"), result));
			}
		}
		#endregion

		#region Methods
		private bool IsConnectedToECM()
		{
			ConnectionTypesEnum connectionType = featureModel.ConnectionType;
			return connectionType != ConnectionTypesEnum.CT_NoConnection && connectionType != ConnectionTypesEnum.CT_Image
				&& connectionType != ConnectionTypesEnum.CT_Image_Print;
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

		/// <summary>
		/// Shows the model's error in the error display.
		/// </summary>
		private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			errorDisplay.Show(string.Format(GetText(e.Error.ToString()), (int)e.Error), GetText("Title"));
		}

		/// <summary>
		/// An operation that could not be run is written to the log; the status area tells the
		/// user.
		/// </summary>
		private void FeatureModel_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
		{
			Logger.Log(MessageType.Error, GetType().Name + ": " + e.Error);
		}
		#endregion
	}
}
