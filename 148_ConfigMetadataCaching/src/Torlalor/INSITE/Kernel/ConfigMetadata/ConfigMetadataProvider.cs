/*
 * Answers metadata lookups by id or by name from a ConfigMetadataStore built in the constructor
 * from the given configuration path. Each by-id getter returns null for an unknown id. Disposing
 * the provider disposes the store, which empties its tables, so later lookups find nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using ConfigMetadataCaching;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ConfigMetadata
{
	public class ConfigMetadataProvider : DisposableObject, IConfigMetadataProvider, IMetadataPathsProvider
	{
		private ConfigMetadataStore store;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigMetadataProvider(string configfilePath)
		{
			store = new ConfigMetadataStore(configfilePath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetParameterConfigName(int parameterId)
		{
			if (store.ParameterNames().ContainsKey(parameterId))
			{
				return store.ParameterNames()[parameterId];
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTemporaryPCFGFilePath()
		{
			// GetTempFileName creates an empty file on disk; it is deleted here and the returned
			// path adds ".pcfg" to that name.
			string tempFile = Path.GetTempFileName();
			File.Delete(tempFile);
			// Only the name is returned; the .pcfg file itself is not created here.
			return tempFile + ".pcfg";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ITISInformation GetTISInformation(int TISId)
		{
			if (store.TisInformationById().ContainsKey(TISId))
			{
				return store.TisInformationById()[TISId];
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IConfigParameterInformation GetParameterInformation(int parameterId)
		{
			// Parameter records are keyed by the id's text, so the id is converted before both the
			// check and the fetch.
			if (store.ParametersByName().ContainsKey(parameterId.ToString()))
			{
				return store.ParametersByName()[parameterId.ToString()];
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IConfigOperationInformation GetOperationInformation(int operationId)
		{
			if (store.Operations().ContainsKey(operationId))
			{
				return store.Operations()[operationId];
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetParameterId(string parameterConfigName)
		{
			try
			{
				// First throws when no name matches, and the catch turns that into 0. When names
				// repeat, the result is whichever pair the dictionary enumerates first.
				return store.ParameterNames().First(pair => pair.Value == parameterConfigName).Key;
			}
			catch (Exception)
			{
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CleanUp()
		{
			store.Dispose();
		}
	}
}
