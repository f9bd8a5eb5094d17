using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// Every operation here is an empty body and GetExternalFileName always returns null, so callers
/// get no file name yet.
/// </summary>
public class TestPresenter : ITestPresenter
{
	private ITestView view;

	private ITestModel model;

	private ILocalizedStringProvider stringProvider;

	private object kernel;

	private IEventPublisher eventPublisher;

	private IErrorDisplay errorDisplay;

	private TestStatus testStatus;

	private List<ParameterDisplayInfo> parameterDisplayInfos;

	private string[] logElements;

	/// <summary>
	/// Leaves view unset, so anything reading view after this constructor sees null.
	/// </summary>
	public TestPresenter()
	{
	}

	public TestPresenter(ITestView testView)
	{
		view = testView;
	}

	/// <summary>
	/// Replaces any earlier model without releasing it.
	/// </summary>
	public void SetModel(ITestModel testModel)
	{
		model = testModel;
	}

	public void LoadUIPage()
	{
	}

	public void Init(string regKeyPath, object errorDisplayValue, object kernel)
	{
	}

	public void StartTest()
	{
	}

	public void StopTest()
	{
	}

	public void Unload()
	{
	}

	public string GetExternalFileName()
	{
		return null;
	}
}
