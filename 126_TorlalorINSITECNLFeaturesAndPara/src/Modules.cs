using System;
using System.Collections;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using FPR45 = Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
	/// <summary>
	/// This class contains the modules
	/// </summary>
	public sealed class Modules : IModules
	{

		#region Private member variables
		List<Module> modules;
		#endregion

		#region Public properties
		/// <summary>
		/// Provides an Indexer for the collection
		/// </summary>
		/// <param name="index">Index of the module for which information is required.</param>
		/// <returns>An object that provides information about the module at the index specified</returns>
		public IModule this[int index]
		{
			get
			{
				// Out-of-range indexes and an unset list both give null instead of throwing, so
				// callers must check for null.
				if(modules == null)
					return null;
				if(index >= 0 && index < modules.Count)
					return this.modules[index];
				else
					return null;
			}
		} // End of IModules

		/// <summary>
		/// Provides the count of modules in the collection
		/// </summary>
		public int Count
		{
			get
			{
				// Reading Count creates the list lazily, so an empty collection reports zero.
				if(modules == null)
				{
					this.modules = new List<Module>();
				}
				return(this.modules.Count);
			}
		} // End of Count

		/// <summary>
		/// The map the modules' data is read with (F&amp;P or trip information).
		/// </summary>
		public MapId MapId { get; set; }
		#endregion

		#region Public Methods
		/// <summary>
		/// Used to add modules to the collection
		/// </summary>
		/// <param name="moduleInfo">Contains the ECU ID, DetectType and source address of the associated module currently
		/// being managed by the FPM. Detect Type can have any one the following values
		/// DetectMethod_Unknown = 0
		/// DetectMethod_ECA = 1
		/// DetectMethod_SVC = 2
		/// </param>
		/// <returns>A Module object that contains the newly added module</returns>
		public IModule Add(ModuleInfo moduleInfo)
		{
			if(modules == null)
				this.modules = new List<Module>();
			// Each call appends a new module even if one with the same ID or source address
			// already exists.
			Module module = new Module();
			// The module is initialized before it is added, so an exception here leaves the
			// collection unchanged.
			module.Initialize(moduleInfo);
			modules.Add(module);
			return(module);
		} // End of Add method

		/// <summary>
		/// Provides an enumerator for the modules in the collection
		/// </summary>
		/// <returns>An enumerator that represents the modules in the collection</returns>
		public IEnumerator<Module> ModulesEnumerator
		{
			get
			{
				if(modules == null)
					this.modules = new List<Module>();
				// The enumerator is invalidated if Add is called while it is being used.
				return this.modules.GetEnumerator();
			}
		} // End of ModulesEnumerator
		#endregion

		
	} // End of Class Modules	
} // End of Torlalor.INSITE.CNL.FeaturesAndParametersDataOM namespace
