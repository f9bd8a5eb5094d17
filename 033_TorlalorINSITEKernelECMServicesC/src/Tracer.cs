/*
 * Gives one shared tracer instance whose logging hooks are compiled in only when TRACING_ON is
 * defined, plus a static, settable trace file name.
 */
using System;
using System.Diagnostics;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
	public class Tracer
	{
		// singleton
		private static readonly Tracer _executionTracer = new Tracer();

		/// <summary>
		/// Static, so one value is shared by every caller; it stays null until set.
		/// </summary>
		private static string _traceFileName = null;

		private int _callDepth;

		// constructor
		private Tracer()
		{
		}

		// accessor
		public static Tracer ExecutionTracer
		{
			get {return (_executionTracer);}
		}

		// accessor
		public static string TraceFileName
		{
			get { return (_traceFileName); }
			set { _traceFileName = value; }
		}

		/// <summary>
		/// Under the Conditional attribute, calls to these methods, including evaluation of their
		/// arguments, are dropped from builds without TRACING_ON.
		/// </summary>
		[Conditional ("TRACING_ON")]
		public void LogMethodEntry(params object[] inArgs)
		{
		}

		[Conditional ("TRACING_ON")]
		public void LogMethodExit(params object[] outArgs)
		{
		}


		[Conditional ("TRACING_ON")]
		public void LogException(Exception ex)
		{
		}

		[Conditional ("TRACING_ON")]
		public void LogString(string message)
		{
		}
	}
}
