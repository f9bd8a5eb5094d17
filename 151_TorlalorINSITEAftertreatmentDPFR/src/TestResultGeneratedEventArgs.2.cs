/*
 * Hands a test result object to the handlers of a result event. The reference is stored as given,
 * so a handler sees the same instance, and a null argument is accepted without complaint.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class TestResultGeneratedEventArgs : EventArgs
	{
		private Parameter_TestResults parameterTestResult;

		public Parameter_TestResults Parameter_TestResult
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return parameterTestResult;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				parameterTestResult = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestResultGeneratedEventArgs(Parameter_TestResults parameter_TestRslt)
		{
			parameterTestResult = parameter_TestRslt;
		}
	}
}
