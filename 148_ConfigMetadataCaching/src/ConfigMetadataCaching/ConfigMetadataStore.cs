using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using FOqdPpn3vgQliIHBwG;
using ibl1w2kcjUntjPIxCj;
using ParameterMetadata;

namespace ConfigMetadataCaching
{
	/// <summary>
	/// Holds the lookup tables the provider reads; each accessor hands out the live dictionary
	/// itself, so a caller's changes show up in every later lookup.
	/// </summary>
	internal class ConfigMetadataStore : DisposableObject
	{
		private Dictionary<int, TisInformation> tisInformation;

		private Dictionary<int, string> parameterNames;

		private Dictionary<int, guiOEAglFUimidfoIb> operations;

		/// <summary>
		/// Keyed by the parameter id as a decimal string, so lookups must use int.ToString() and
		/// not the integer.
		/// </summary>
		private Dictionary<string, ParameterInformation> parametersByName;

		private object configSource;

		private object currentItem;

		private object currentSection;

		private int readState;

		private object configFilePath;

		private int parameterCount;

		private object readerContext;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigMetadataStore(string o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, string> ParameterNames()
		{
			// May be null until the tables are filled; callers index it without a null check.
			return parameterNames;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, TisInformation> TisInformationById()
		{
			return tisInformation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, guiOEAglFUimidfoIb> Operations()
		{
			return operations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<string, ParameterInformation> ParametersByName()
		{
			return parametersByName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CleanUp()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadConfiguration(object o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeCollections()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadConfigFile(string o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ConfigFilePath()
		{
			// The cast throws InvalidCastException if anything but a string or null was stored.
			return (string)configFilePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadParameterElement(XmlTextReader o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadTisElement(XmlTextReader o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ParameterCount()
		{
			return parameterCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetParameterCount(int o)
		{
			// Plain overwrite with no range check; zero or negative values are kept as given.
			parameterCount = o;
		}
	}
}
