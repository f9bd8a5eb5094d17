namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    using System;

    /// <summary>
    /// Defines a common set of methods that all IFeaturesView Features need to implement. Specific actions for each feature
    /// will be defined via the view of a feature.
    /// </summary>
    public interface IFeaturesView
    {
		/// <summary>
		/// Sets the title of the current view.
		/// </summary>
		/// <param name="title">The new title for the feature.</param>
		void SetTitle(string title);

		/// <summary>
		/// Sets the subtitle of the current feature
		/// </summary>
		/// <param name="subTitle">The new subtitle for the feature.</param>
		void SetSubtitle(string subTitle);

		/// <summary>
		/// Sets the text on the reset button.
		/// </summary>
		/// <param name="resetButtonText">The new text for the Reset Button.</param>
		void SetResetButtonText(string resetButtonText);

		/// <summary>
		/// Event that is fired when a feature is loaded.
		/// </summary>
		event EventHandler OnLoadUIPage;

		/// <summary>
		/// Event that is fired when a feature is unloaded.
		/// </summary>
		event EventHandler OnUnload;

		/// <summary>
		/// Event that is fired when a Feature is given a model to work with.
		/// </summary>
		event EventHandler<ModelArgs> SetModel;

		/// <summary>
		/// Event that is fired when a feature is initialized.
		/// </summary>
		event EventHandler<InitArgs> OnInit;

        /// <summary>
        /// Sets the current state of the control for Resets.
        /// </summary>
        /// <param name="state">The current state of the Reset Button.</param>
        void SetButtonState(bool state);

		/// <summary>
		/// Gets the ComboBox's current selection.
		/// </summary>
		string GetComboBoxSelection();	

		/// <summary>
		/// Event fired when the Reset Button is clicked. <![CDATA[<Type>EventArgs</Type>]]>
		/// </summary>
		event EventHandler OnResetButtonClicked;

		/// <summary>
		/// Event fired when the ComboBox changes value. <![CDATA[<Type>EventArgs</Type>]]>
		/// </summary>
		event EventHandler OnSetResetButtonStateChange;

		/// <summary>
		/// Sets the current text of the Status area.
		/// </summary>
		/// <param name="status">Status to set text to.</param>
		void UpdateStatusArea(string status);

		/// <summary>
		/// Sets the text of the Help Button.
		/// </summary>
		/// <param name="helpButtonText">The new help text.</param>
		void SetHelpButtonText(string helpButtonText);

		/// <summary>
		/// Sets the elements of the ComboBox.
		/// </summary>
		void AddComboBoxItems();

		/// <summary>
		/// Sets the Status Label's Text
		/// </summary>
		/// <param name="statusText">The new Status Text.</param>
		void SetStatusText(string statusText);

		/// <summary>
		/// Sets the Label for the ComboBox.
		/// </summary>
		/// <param name="resetOptionsText">The new Reset Options Text.</param>
		void SetResetOptionsText(string resetOptionsText);

		/// <summary>
		/// Displays the Key Off message if required by feature.
		/// </summary>
		void ShowKeyOffMessage();
	}
}
