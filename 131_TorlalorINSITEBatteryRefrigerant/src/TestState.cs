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
    /// list of possible output state coming from the testModel
    /// </summary>
	public enum TestState
	{
		/// <summary>
		/// test is initializing
		/// </summary>
        Initialize,

		/// <summary>
		/// test is checking preconditions
		/// </summary>
		Precondition,

		/// <summary>
		/// test is currently running
		/// </summary>
		Running,

		/// <summary>
		/// Test has completed running.
		/// </summary>
		Stopped,

        /// <summary>
        /// operation failed to start or failed to stop
        /// </summary>
        OperationFailed,
        
        /// <summary>
        /// test has failed due to invalid app state
        /// </summary>
        InvalidAppState,
        
        /// <summary>
        /// tests contains invalid arguments
        /// </summary>
        InvalidArg
	}
}
