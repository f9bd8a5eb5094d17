using System;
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
	/// Enum used to determine if presenter should start or stop the test
	/// </summary>
	internal enum OperationInputArgument
	{
		/// <summary>
		/// Operation should start
		/// </summary>
		Start,

		/// <summary>
		/// Operation should stop
		/// </summary>
		Stop

	}
}
