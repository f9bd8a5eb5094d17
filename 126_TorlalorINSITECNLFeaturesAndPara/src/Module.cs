using System.Linq;
using System.Reflection;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using ECMSERVICESAPILib;
using COLLECTIONLib;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants;


namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
	/// <summary>
	/// This class contains Module information, i.e., populates tables based on the modules identified in the ECM, identifies features that are applicable to the ECM and performs an initial population of feature specific information
	/// </summary>
	public sealed class Module : IModule
	{
		#region Private member variables		
		int moduleID;
		int moduleDetectType;
		int moduleSourceAddress;
		string moduleMarketingName;
		Features moduleFeatures;
		string moduleRetailName;
		string moduleServiceMarketingName;
		InfoProvider moduleProvider;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets an object with information about features applicable to the ECM
		/// </summary>
		public IFeatures Features
		{
			get {return(moduleFeatures);}
		} // End of Features

		/// <summary>
		/// Gets and sets the Module ID
		/// </summary>
		public int Id
		{
			get
			{
				return moduleID;
			}
			set
			{
				moduleID = value;
			} // End of set
		} // End of Module ID

		/// <summary>
		/// Gets and sets the detection type of the module, i.e. detected or configured. Currently it can take two values, Detected or Configured.
		/// </summary>
		public int DetectType
		{
			get
			{
				return moduleDetectType;
			}
			set
			{
				moduleDetectType = value;
			} // End of set
		} // End of Module DetectMethod

		/// <summary>
		/// Gets and sets the ECM market name of the module. The ECM Service ECM Marketing Name is only applicable to service ECMs list in the PInfo files.
		/// In the case of other ECMs, it returns an empty string value.
		/// </summary>
		public string ServiceEcmMarketingName
		{
			get
			{
				// Read from the provider on every call rather than cached, so it reflects the
				// current source section; this throws if Initialize has not set the provider.
				return moduleServiceMarketingName ?? moduleProvider.SourceSection[Constants.ECM_MARKETING_NAME];
			}
			set
			{
				moduleServiceMarketingName = value;
			} // End of set
		} // End of Module Marketing Name

		/// <summary>
		/// Gets and sets the source address of the module currently being managed by the FPM
		/// </summary>
		public int SourceAddress
		{
			get
			{
				return moduleSourceAddress;
			}
			set
			{
				moduleSourceAddress = value;
			} // End of set
		} // End of Module source address

		/// <summary>
		/// Gets and sets the market name of the module currently being managed by the FPM
		/// </summary>
		public string MarketName
		{
			get
			{
				return moduleMarketingName;
			}
			set
			{
				moduleMarketingName = value;
			} // End of set
		} // End of Module market name
		#endregion

		#region Public Methods
		/// <summary>
		/// This method refreshes the feature and parameter values applicable to the ECM. 
		/// </summary>
		/// <param name="readFromECM">Specifies whether data should be read from the ECM on refresh request</param>
		public void RefreshModule(bool readFromECM)
		{
			// The marketing name prefers the BIN part number and falls back to the ECM base part
			// number only when the BIN entry is null or empty, replacing any name set during
			// Initialize.
			moduleProvider.SetActiveModule(this.moduleID);
			this.moduleMarketingName = string.IsNullOrEmpty(moduleProvider.SourceSection[Constants.BIN_PARTNUMBER]) == true ? moduleProvider.SourceSection[Constants.ECM_BASE_PART_NUMBER] : moduleProvider.SourceSection[Constants.BIN_PARTNUMBER];
			// Features are refreshed only when readFromECM is false; a request to read from the
			// ECM updates the marketing name but leaves the features untouched.
			if(readFromECM == false)
			{
			// moduleFeatures is null only if Initialize has not run, so a refresh before
			// initialization does nothing more than update the name.
			if (moduleFeatures != null) 
			{
				moduleFeatures.RefreshAllFeatures(readFromECM); // Refresh every thing needed
			}				
			}
		} // End of RefreshModule
		#endregion

		#region Initialize method
		/// <summary>
		/// Initializes the Module object. Initialize method is called only from the Add method of the Modules collection which is also called during managing module or 1773 and 1772.
		/// </summary>
		/// <param name="moduleInfo">Information about the module being managed or added</param>
		public void Initialize(ModuleInfo moduleInfo)
		{
			this.moduleID = moduleInfo.ModuleId;
			this.moduleDetectType = moduleInfo.DetectType;
			this.moduleSourceAddress = moduleInfo.SourceAddress;
			// moduleMarketingName starts as the module's display name; RefreshModule then takes it from the ECM
			if (moduleInfo.ModuleDisplayName != null)
			{
				// This value is kept only until RefreshModule replaces it with the part number.
				this.moduleMarketingName = moduleInfo.ModuleDisplayName;
			}
			if (!string.IsNullOrEmpty(moduleInfo.ServiceMarketName))
			{
				this.moduleServiceMarketingName = moduleInfo.ServiceMarketName;
			}
			// The provider reads the module's ECU, so it is made the active module first.
			this.moduleProvider = moduleInfo.InfoProvider;
			this.moduleProvider.SetActiveModule(this.moduleID);
			string moduleRetailName = this.moduleProvider.SourceSection[Constants.RETAIL_NAME];
			// A null or empty retail name leaves any earlier retail name in place.
			if(!string.IsNullOrEmpty(moduleRetailName))
			{
				this.moduleRetailName = moduleRetailName;
			}	
			// A fresh, empty Features object is created each time, discarding features from any
			// earlier Initialize.
			this.moduleFeatures = new Features();
			CNLLibrary.Instance.AddLoadedModule(this);
		} // End of initialize

		/// <summary>
		/// Drops the module's features, so that they are built anew.
		/// </summary>
		internal void ClearFeatures()
		{
			this.moduleFeatures = new Features();
		}

		/// <summary>
		/// All parameters of the module's features and sub-features.
		/// </summary>
		internal Parameters ListParameters
		{
			get
			{
				Parameters parameters = new Parameters(this.moduleID);
				foreach (Feature feature in this.moduleFeatures)
				{
					for (int index = 0; index < feature.SubFeatures.Count; index++)
					{
						AddParameters(parameters, feature.SubFeatures[index]);
					}
				}
				return parameters;
			}
		}

		private static void AddParameters(Parameters parameters, ISubFeature subFeature)
		{
			foreach (Parameter parameter in (Parameters)subFeature.Parameters)
			{
				parameters.Add(parameter);
			}
			for (int index = 0; index < subFeature.SubFeatures.Count; index++)
			{
				AddParameters(parameters, subFeature.SubFeatures[index]);
			}
		}
		#endregion
	} // End of class Module
} // End of CNL.FeaturesAndParametersDataOM namespace
