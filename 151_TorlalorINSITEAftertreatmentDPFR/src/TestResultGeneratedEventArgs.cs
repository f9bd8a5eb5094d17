/*
 * Carries one Parameter_TestResults value to subscribers of an event raised when a test result is
 * produced.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class TestResultGeneratedEventArgs : EventArgs
	{
		private Parameter_TestResults _param_TestResult;

		public Parameter_TestResults Parameter_TestResult
		{
			get
			{
				return _param_TestResult;
			}
			set
			{
				_param_TestResult = value;
			}
		}

		/// <summary>
		/// The argument is stored as passed, and the public setter lets a handler replace it
		/// afterward.
		/// </summary>
		public TestResultGeneratedEventArgs(Parameter_TestResults parameter_TestRslt)
		{
			_param_TestResult = parameter_TestRslt;
		}
	}
}
