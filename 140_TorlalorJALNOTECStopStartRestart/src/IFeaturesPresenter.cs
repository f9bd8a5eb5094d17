/*
 * Presenter contract: set up from a registry path and kernel, given a model, drives page load,
 * unload and monitoring, and builds print output.
 */
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
	public interface IFeaturesPresenter
	{
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void LoadUIPage();

		void SetModel(IFeaturesModel featureModel);

		void Unload();

		void BeginMonitoring();

		string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);

		/// <summary>
		/// Tool print output is a list of strings, while text print output is a single string.
		/// </summary>
		List<string> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID);
	}
}
