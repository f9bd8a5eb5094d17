/*
 * Hands the view's model to the presenter through the SetModel event; the model is read-only once
 * built.
 */
using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class SetModelArgs : EventArgs
{
	private ITestModel testSetModel;

	public ITestModel TestSetModel
	{
		get
		{
			return testSetModel;
		}
	}

	public SetModelArgs(ITestModel testSetModel)
	{
		this.testSetModel = testSetModel;
	}
}
