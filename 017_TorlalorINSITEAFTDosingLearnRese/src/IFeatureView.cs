using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTDosingLearnReset
{
	/// <summary>
	/// Defines the interface for the feature view
	/// </summary>
	public interface IFeatureView
	{
		#region Public Operations

		/// <summary>
		/// Sets the main title of the view.
		/// </summary>
		void SetTitle(String title);

		/// <summary>
		/// sets the subtitle of the view.
		/// </summary>
		void SetSubtitle(String subTitle);

		/// <summary>
		/// Set the Text on the top of the status box.
		/// </summary>
		void SetStatusBoxHeading(String statusBoxHeading);

		/// <summary>
		/// Updates the text displayed in the status area
		/// </summary>
		void UpdateStatusArea(String status);

		/// <summary>
		/// Sets the text on the help and reset buttons
		/// </summary>
		void SetButtonText(String helpButtonText, String resetButtonText);

		/// <summary>
		/// Disable reset and export data button.
		/// </summary>
		void DisableUI();

		/// <summary>
		/// Shows a message stating that the reset process cannot be actioned as the key is on.
		/// </summary>
		void ShowKeyOffMessage();

		#endregion

		#region Events
		/// <summary>
		/// The view raises these events and the presenter answers them, so the view holds no
		/// reference to the presenter or model.
		/// </summary>
		event EventHandler OnLoadUIPage;
		event EventHandler OnUnload;
		/// <summary>
		/// Carries the model to the presenter through ModelArgs, mirroring
		/// IFeaturePresenter.SetModel.
		/// </summary>
		event EventHandler<ModelArgs> SetModel;
		event EventHandler<InitArgs> OnInit;
		/// <summary>
		/// Raised when the user asks for a reset; the handler runs it and, once the ECM has taken
		/// it, shows ShowKeyOffMessage, as the reset is not actioned while the key is on.
		/// </summary>
		event EventHandler OnResetClicked;
		#endregion
	}
}
