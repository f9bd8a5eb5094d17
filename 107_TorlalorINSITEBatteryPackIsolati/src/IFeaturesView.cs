using System;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Interface for Features View
	/// </summary>
	public interface IFeaturesView
	{
		/// <summary>
		/// Event to notifiy container to load the UI
		/// </summary>
		event EventHandler OnLoadUIPage;

		/// <summary>
		/// Event that the UI is no longer need
		/// </summary>
		event EventHandler OnUnload;

		/// <summary>
		/// Event to notify view that the model has been successfully set
		/// </summary>
		event EventHandler<ModelArgs> SetModel;

		/// <summary>
		/// Event to notifitiy view that the kernel has been initialized
		/// </summary>
		event EventHandler<InitArgs> OnInit;

		/// <summary>
		/// Set the user interface's title area
		/// </summary>
		void SetTitle(string title);

		/// <summary>
		/// Set the user interface's subtitle area
		/// </summary>
		void SetSubtitle(string subTitle);

		/// <summary>
		/// Sets the labels of the help, reset and show buttons in one call, so all three are given
		/// together in the order help, reset, show.
		/// </summary>
		void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText);

		/// <summary>
		/// Disables user interface during test execution
		/// </summary>
		void DisableUI();

		/// <summary>
		/// Initialize the Feature UI
		/// </summary>
		/// <param name="instructionsGridHeader">The header for the instructions grid</param>
		/// <param name="instructionText">The instructions to run the sequence</param>
		void InitializeUI(string instructionsGridHeader, string instructionText, string statusText);

		/// <summary>
		/// Display some text to the user
		/// </summary>
		/// <param name="status">Status update to display to the user</param>
		void UpdateStatusArea(string status);

		/// <summary>
		/// Tells the technician to turn the key off, a step the reset sequence asks for on the
		/// vehicle.
		/// </summary>
		void ShowKeyOffMessage();

		/// <summary>
		/// Disables only the reset button, unlike DisableUI, which disables the whole interface
		/// while the sequence runs.
		/// </summary>
		void DisableResetBtn();
	}
}
