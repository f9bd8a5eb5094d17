using System;
using System.Collections.Generic;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model;
using Torlalor.Insite.AddIns.FeaturesAndParameters.View;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.DataManager;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Configs;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Presenter
{
	/// <summary>
	/// Responsible for populating the Data into UI control(Grid)
	/// </summary>
	public abstract class FnPPresenterBase
	{
		#region Instance Variables
		/// <summary>
		/// Valid only after PopulateSmartDevices has run within PopulateGrid; it counts available
		/// modules, not all modules.
		/// </summary>
		private int _numberOfModules = 0;
        /// <summary>
        /// Outline levels start at 1 for the add-in, so features sit one level below it at 2.
        /// </summary>
        private const int _addinOutline = 1;
        private const int _featureOutline = _addinOutline + 1;
        private IFnPView _fnpView = null;
		/// <summary>
		/// Outer key is the module type, inner key the feature ID, value the parameter IDs under
		/// that feature.
		/// </summary>
		private Dictionary<int, Dictionary<int, List<int>>> _elementParameterIdMap = new Dictionary<int, Dictionary<int, List<int>>>();
		private List<int> _SystemParameters = new List<int>();
		#endregion
		#region Class members.
		/// <summary>
		/// gets and sets IFnPView
		/// </summary>
		protected IFnPView FnpView
		{
			get { return _fnpView; }
			set { _fnpView = value; }
		}
		/// <summary>
		/// gets and sets noOfModules
		/// </summary>
		protected int NumberOfModules
		{
			get { return _numberOfModules; }
			set { _numberOfModules = value; }
		}
		/// <summary>
		/// Gets and sets the Parameter ID dictionary : key1 will have "ModuleType" - Key2 will have "FeaturID" - List of parameter id
		/// </summary>
		protected Dictionary<int, Dictionary<int, List<int>>> ElementParameterIdMap
		{
			get { return _elementParameterIdMap; }
			set { _elementParameterIdMap = value; }
		}
		/// <summary>
		/// Gets the System Parameters Which are specific to FnP
		/// </summary>
		protected List<int> SystemParameters
		{
			get { return _SystemParameters; }
		}
		/// <summary>
		/// Localized String Localized String Provider instance
		/// </summary>
		[CLSCompliant(false)]
		protected ILocalizedStringProvider _stringProvider;
        #endregion
        #region Methods
        /// <summary>
        /// populate grid.
        /// </summary>
        /// <param name="fnpDataOM"></param>
        protected void PopulateGrid(IFeaturesAndParametersDataOM fnpDataOM, int FeatureID)
		{
			// Reset before counting, because PopulateSmartDevices only increments the count;
			// without it a second call on the same presenter would add to the previous total and
			// never see exactly one module.
			_numberOfModules = 0;
			PopulateSmartDevices(fnpDataOM.SmartDevices);
			// Exactly one available module passes isMultiModule as false; zero or several pass
			// true, so an empty device list takes the multi-module branch.
			if (_numberOfModules == 1)
			{
                var getModule = fnpDataOM.SmartDevices.SortedModules.Values;
                foreach (IModule module in getModule)
				{
					// Modules are visited in SortedModules order, so row order follows that
					// collection's sort key rather than discovery order.
					PopulateModule(module, false, _featureOutline);
				}
			}
			else
			{
                var getModule = fnpDataOM.SmartDevices.SortedModules.Values;
                foreach (IModule module in getModule)
				{
					PopulateModule(module, true, _featureOutline);
				}
			}
			// A FeatureID of 0 means every cross-module feature; any other value must be a key of
			// SortedFeatures, or the indexer throws for a missing key.
			if (FeatureID == 0)
			{
				PopulateFeatures(fnpDataOM.CrossModuleFeatures, _featureOutline);
			}
			else
			{
				PopulateFeature(fnpDataOM.CrossModuleFeatures.SortedFeatures[FeatureID], _featureOutline);
			}
			// System parameters are walked last, after modules and cross-module features, so their
			// rows follow all others in grid order.
			PopulateParameters(fnpDataOM.SystemParameters, _featureOutline);
		}
		/// <summary>
		/// populate modules.
		/// </summary>
		/// <param name="modules"></param>
		/// <param name="gridOutlineLevel"></param>
		protected void PopulateModules(IModules modules, int gridOutlineLevel)
		{
			var getModule = modules.SortedModules.Values;
            foreach (IModule module in getModule)
			{
				PopulateModule(module, false, gridOutlineLevel);
			}
		}
		/// <summary>
		/// populate features.
		/// </summary>
		/// <param name="features"></param>
		/// <param name="gridOutlineLevel"></param>
		protected void PopulateFeatures(IFeatures features, int gridOutlineLevel)
		{
            var getFeature = features.SortedFeatures.Values;
            foreach (IFeature feature in getFeature)
			{
				PopulateFeature(feature, gridOutlineLevel);
			}
		}
		/// <summary>
		/// populate subfeatures.
		/// </summary>
		/// <param name="subFeatures"></param>
		/// <param name="parentRow"></param>
		/// <param name="gridOutLineLevel"></param>
		protected void PopulateSubFeatures(ISubFeatures subFeatures, int parentRow, int gridOutLineLevel)
		{
			// Recursion into nested sub-features happens through PopulateSubFeature, so depth is
			// bounded only by the data tree.
			foreach (ISubFeature tmp_subFeature in subFeatures.SortedSubFeatures.Values)
			{
				PopulateSubFeature(tmp_subFeature, parentRow, gridOutLineLevel);
			}
		}
        /// <summary>
        /// populate parameters.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="gridOutLineLevel"></param>
        protected void PopulateParameters(IParameters parameters, int gridOutLineLevel)
        {
            foreach (IParameter parameter in parameters.SortedParameters.Values)
            {
                PopulateParameter(parameter, gridOutLineLevel);
            }
        }
        /// <summary>
        /// check if feature is disabled.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected bool IsFeatureDisabled(IFnPElement element)
        {
            // A null or empty DisabledReason means enabled; any non-empty text, even whitespace,
            // counts as disabled.
            if (!string.IsNullOrEmpty(element.DisabledReason))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Populate Smart Devices
        /// </summary>
        /// <param name="smartDevices"></param>
        protected abstract void PopulateSmartDevices(IModules smartDevices);
        /// <summary>
        /// Checks the lock state of the element.
        /// </summary>
        /// <param name="element"></param>
        protected abstract bool CheckFnPElementLockState(IFnPElement element);
        /// <summary>
        /// Returns the step value for editable parameters. 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="moduleType"></param>
        protected abstract float GetPrecission(IFnPElement element, int moduleType);
        /// <summary>
        /// Populate Module details.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="isMultiModule"></param>
        /// <param name="gridOutlineLevel"></param>
        protected abstract void PopulateModule(IModule module, bool isMultiModule, int gridOutlineLevel);

        /// <summary>
        /// Populate Feature
        /// </summary>
        /// <param name="feature"></param>
        protected abstract void PopulateFeature(IFeature feature, int gridOutLineLevel);

        /// <summary>
        /// Populate sub feature.
        /// </summary>
        /// <param name="subFeature"></param>
        /// <param name="parentRow"></param>
        /// <param name="gridOutLineLevel"></param>
        protected abstract void PopulateSubFeature(ISubFeature subFeature, int parentRow, int gridOutLineLevel);

        /// <summary>
        /// Populate parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="gridOutLineLevel"></param>
        protected abstract void PopulateParameter(IParameter parameter, int gridOutLineLevel);
        #endregion
    }
}
