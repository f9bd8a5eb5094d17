/*
 * Declares the contract of the test's model. StartTest and StopTest drive the test and return a
 * TestState. Lookup methods turn parameter, token and enum ids into display info, units and text.
 * Events push monitor updates, status changes, errors and warning or pop-up requests to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.ExceptionHandling;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.Engine;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMTESTAPILib;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	public interface ITestModel
	{
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

		/// <summary>
		/// Four sub-test status events share TestStatusUpdatedEventArgs with the overall
		/// TestStatusUpdated, so one handler can be written once and attached to each.
		/// </summary>
		event EventHandler<TestStatusUpdatedEventArgs> ILTestStatusUpdated;

		event EventHandler<TestStatusUpdatedEventArgs> EGRRTestStatusUpdated;

		event EventHandler<TestStatusUpdatedEventArgs> ELTestStatusUpdated;

		event EventHandler<TestStatusUpdatedEventArgs> CCTestStatusUpdated;

		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		event EventHandler TestStopped;

		event EventHandler ClosePopUpDialog;

		event EventHandler<TestStatusUpdatedEventArgs> PopulateWarning;

		List<string> SupportedMonitorParametersList { get; }

		TestStatus TestStatus { get; set; }

		TestState CurrentTestState { get; set; }

		TestState StartTest();

		TestState StopTest();

		List<ParameterDisplayInfo> GetFileParameters();

		IParameter GetLogAndTestResultParameter(string parameterId);

		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		string GetDisplayValue(string tokenId);

		/// <summary>
		/// GetEnumInfo and GetPCFGParameterUnit take int ids; the other lookups take string ids.
		/// </summary>
		IEnumeration GetEnumInfo(int enumId);

		string GetPCFGParameterUnit(int parameterId);

		object ReadTimeRemainingParameter(string parameterId);

		/// <summary>
		/// The display value of a parameter, by its id or name.
		/// </summary>
		string GetStringToken(string token);

		void UnprotectMonitorUpdate();
	}
}
