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
	/// Interface used to declare all public methods on the test presenter
	/// </summary>
    public interface ITestPresenter
    {
		/// <summary>
		/// Starts the test.
		/// </summary>
		void StartTest();

		/// <summary>
		/// Stops the test.
		/// </summary>
		void StopTest();

		/// <summary>
		/// Initialize presenter (Standard Operation Page Order: 1)
		/// </summary>
		/// <param name="regKeyPath">Path to the service registry key</param>
		/// <param name="errorDisplayValue">Value to display when parameter read fails</param>
		/// <param name="kernel">reference to the kernel</param>
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		/// <summary>
		/// Loads the user interface page. (Standard Operation Page Order: 2)
		/// </summary>
		void LoadUIPage();

		/// <summary>
		/// Sets the TestModel to the test
		/// </summary>
		/// <param name="testModel">Model to be set to</param>
		void SetModel(ITestModel testModel);

		/// <summary>
		/// Unloads this instance.
		/// </summary>
		void Unload();
	}
}
