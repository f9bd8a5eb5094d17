using System;
using System.Linq;
using Torlalor.Common;
using Torlalor.DataAccessObjects;
using Torlalor.Diagnostics.Services;
// Fault: no part declares Torlalor.Formatting, and declaring it would hide the Formatting enum that 055 and 150 name: left out.
using Torlalor.Library;
using Torlalor.Utilities;
using Torlalor.Windows;
using Service.Diagnostics.Core;
using Service.Core;
using Service.Core.Utility;
using Torlalor.StandardService.OperationPages;
using System.Windows.Forms;
using Torlalor;
using Torlalor.ThirdParty.Media;
using Torlalor.ThirdParty.Media.Content;
using Torlalor.ThirdParty.Media.Actions;

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
	/// <summary>
	/// Interface used to declare all public methods and events on the test view
	/// </summary>
	public interface ITestView
	{
		/// <summary>
		/// Updates the progress.
		/// </summary>
		/// <param name="status">The status.</param>
		void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the UI.
        /// </summary>
        /// <param name="statusHeader">The status header.</param>
        /// <param name="monitorsHeader">The monitors header.</param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">The title.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the subtitle.
        /// </summary>
        /// <param name="subTitle">The sub title.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets up monitor grid
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates parameter value to the monitor grid
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Fired when custom condition is necessary to allow exit
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

		/// <summary>
		/// Requests the TestActive status from Container form.
		/// </summary>
		event EventHandler<FuncArgs> TestActiveRequested;

		/// <summary>
		/// fired when user clicks start test button
		/// </summary>
		event EventHandler OnStartTest;

		/// <summary>
		/// fired when user clicks stop test button
		/// </summary>
		event EventHandler OnStopTest;

		/// <summary>
		/// Loads the user interface page. (Standard Operation Page Order: 2)
		/// </summary>
		event EventHandler LoadUIPage;

		/// <summary>
		/// Unload View (Standard Operation Page Order: 4)
		/// </summary>
		event EventHandler UnloadUIPage;

		/// <summary>
		/// Sets the TestModel the view
		/// </summary>
		event EventHandler<SetModelArgs> SetModel;

		/// <summary>
		/// Initialize Presenter and View (Standard Operation Page Order: 1)
		/// </summary>
		event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Sets the monitor grid row count
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Updates the grid headers parameter, value and unit
        /// </summary>
        void UpdateGridHeader(string parameter, string value, string unit);
    }

}
