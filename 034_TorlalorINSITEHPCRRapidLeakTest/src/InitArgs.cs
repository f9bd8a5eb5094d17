/*
 * Carries the registry key path, the error display and the kernel that a view's Initialize event
 * hands to the presenter's Init. All three are set at construction and are read-only.
 */
using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class InitArgs : EventArgs
{
	private string regKeyPath;

	private IErrorDisplay errorDisplay;

	private object kernel;

	public string RegKeyPath
	{
		get
		{
			return regKeyPath;
		}
	}

	public IErrorDisplay ErrorDisplay
	{
		get
		{
			return errorDisplay;
		}
	}

	public object Kernel
	{
		get
		{
			return kernel;
		}
	}

	public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
	{
		this.regKeyPath = regKeyPath;
		this.errorDisplay = errorDisplay;
		this.kernel = kernel;
	}
}
