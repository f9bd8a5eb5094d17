/*
 * Maps module ids to native module records and runs native operations on their sources. Most
 * methods first turn a (moduleId, sourceAddress) pair into a native source record through
 * FindSource, then ping, reset or revalidate that record. WaitForTokens instead removes sources by
 * address directly. The modules and moduleEnabled dictionaries, both keyed by moduleId, are the
 * shared state.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace EcuModuleAccess
{
    internal partial class ConnectionManager
	{
        private IConnectionConfiguration configuration;
		private NativeTokenReader tokenReader;
		private Dictionary<int, ModuleBinding> modules;
		private Dictionary<int, bool> moduleEnabled;

		public ConnectionManager(NativeTokenReader reader)
		{
			this.tokenReader = reader;
			modules = new Dictionary<int, ModuleBinding>();
			this.moduleEnabled = new Dictionary<int, bool>();
		}

		public void ConnectWithConfiguration(IDictionary<int, ECUIdentifyInfo> identifiedModules, int moduleId, IConnectionConfiguration connectionConfiguration)
		{
            // The configuration is stored before the type check, so GetConfiguration returns it
            // even when this call throws.
            configuration = connectionConfiguration;
			if (connectionConfiguration.ConnectionType != 0)
			{
				throw new Exception("Invalid connection type.");
			}
			ConnectPhysical(identifiedModules, moduleId, (IPhysicalConnectionConfiguration)connectionConfiguration);
		}

		public unsafe void CheckModuleStatus(int moduleId, int sourceAddress)
		{
			ECMServicesErrorCodes errorCode = ErrorCodeMapper.ToErrorCode(NativeMethods.PingSource(this.FindSource(moduleId, sourceAddress)));
			// Throws only for the codes ErrorCodeMapper gives NoResponse and ResponseInvalid;
			// every other status, Busy included, returns normally.
			switch (errorCode)
			{
				case (ECMServicesErrorCodes)8:
				case (ECMServicesErrorCodes)9:
					throw new ECMServicesException(errorCode);
			}
			GC.KeepAlive(this);
		}

		public unsafe void ResetTokens(int moduleId, int sourceAddress, ref object lockObject)
		{
			IList<int> tokens = this.GetEnabledTokens(moduleId, sourceAddress, ref lockObject);
			// Each reset runs in its own ReleaseGuard scope, and the enabled flag is checked again
			// for every token, so a module whose flag turns false midway stops before its next
			// token. The list is empty when moduleEnabled lacks the key, so the indexer below is
			// not reached for a missing key.
			for (int index = 0; index < tokens.Count; index++)
			{
				using (new ReleaseGuard(lockObject))
				{
					if (!this.moduleEnabled[moduleId])
					{
						break;
					}
					NativeMethods.ResetToken((iclGroup*)this.FindSource(moduleId, sourceAddress), (uint)tokens[index], 0L);
				}
			}
			GC.KeepAlive(this);
		}

		public unsafe void WaitForTokens(IList<int> sourceAddresses, int moduleId)
		{
			int index = 0;
			if (0 < sourceAddresses.Count)
			{
				// Removes the addresses in list order and stops at the first nonzero result,
				// leaving the later addresses untouched.
				while ((int)NativeMethods.RemoveSource(modules[moduleId].Module, (uint)sourceAddresses[index]) == 0)
				{
					index = index + 1;
					if (index >= sourceAddresses.Count)
					{
						break;
					}
				}
			}
			GC.KeepAlive(this);
		}

		public unsafe void RevalidateModule(int moduleId, int sourceAddress)
		{
			ECMServicesErrorCodes errorCode;
			ModuleStatus status = NativeMethods.RevalidateSource(modules[moduleId].Module, (uint)sourceAddress);
			// Checked before mapping, since ToErrorCode has no case for ConfigurationNeeded and
			// would return its fallback code.
			if (ModuleStatus.ConfigurationNeeded == status)
			{
				throw new ECMServicesException((ECMServicesErrorCodes)29);
			}
			errorCode = ErrorCodeMapper.ToErrorCode(status);
			switch (errorCode)
			{
				case (ECMServicesErrorCodes)8:
				case (ECMServicesErrorCodes)9:
					throw new ECMServicesException(errorCode);
			}
			GC.KeepAlive(this);
		}

		public unsafe IList<int> GetEnabledTokens(int moduleId, int sourceAddress, ref object lockObject)
		{
			IList<int> tokens;
			using (new ReleaseGuard(lockObject))
			{
				if (this.moduleEnabled.ContainsKey(moduleId) && this.moduleEnabled[moduleId])
				{
					SourceRecord* source = this.FindSource(moduleId, sourceAddress);
					tokens = this.tokenReader.ReadTokens(NativeMethods.GetSourceDefinitionId(source));
				}
				else
				{
					tokens = new List<int>();
				}
				GC.KeepAlive(this);
			}
			return tokens;
		}

		public IConnectionConfiguration GetConfiguration()
		{
            return configuration;
        }

        private unsafe SourceRecord* FindSource(int moduleId, int sourceAddress)
		{
			// Throws ArgumentException both for an unknown moduleId and for an address that no
			// non-null source carries; the first match wins.
			if (modules.ContainsKey(moduleId))
			{
				int count = NativeMethods.GetSourceCount(modules[moduleId].Module);
				for (int index = 0; index < count; index++)
				{
					SourceRecord* source = NativeMethods.GetSourceAt(modules[moduleId].Module, (ushort)index);
					if (source != null && (int)NativeMethods.GetSourceAddress(source) == sourceAddress)
					{
						GC.KeepAlive(this);
						return source;
					}
				}
			}
			throw new ArgumentException("Invalid sourceAddress", "sourceAddress");
		}
	}
}
