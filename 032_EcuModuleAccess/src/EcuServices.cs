/*
 * Process-wide front over the ECU connection layer. One lazily created instance answers metadata
 * lookups through a NativeTokenReader, and connection, value and dependency operations through a
 * ConnectionManager that shares that same reader. Every public instance method except
 * GetFirmwareVersion runs its delegate inside a ReleaseGuard on the single syncRoot object, then
 * calls GC.KeepAlive on itself. The expected order is Initialize, then Connect to store a
 * configuration, then PrepareConnection. PrepareConnection resets the source's enabled tokens,
 * either inline or on a Task, and signals prepareCompleted when done, and
 * CheckGroupReadDependencies blocks on that event before doing its own work.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;

namespace EcuModuleAccess
{
    internal class EcuServices : IICLMetadataProvider, IICLConnectionServices, IICLDependencyChecker
	{
        /// <summary>
        /// Created on first use of Instance; the private constructor keeps other code from making a
        /// second one.
        /// </summary>
        private static EcuServices instance;
		private static readonly object instanceLock = new object();

		/// <summary>
		/// This flag is static, yet only the single instance touches it: the constructor resets it
		/// to false and Initialize sets it to true after the reader opens the folder.
		/// </summary>
		private static bool initialized;
		/// <summary>
		/// The one object every public method hands to ReleaseGuard; it is also passed into
		/// PrepareConnectionState, so the token reset uses the same object.
		/// </summary>
		private object syncRoot;
		private NativeTokenReader tokenReader;
		private ConnectionManager connectionManager;
		/// <summary>
		/// Starts unsignaled, so CheckGroupReadDependencies blocks until some PrepareConnection run
		/// has finished and set it; PrepareConnection replaces it with a fresh unsignaled event
		/// each time.
		/// </summary>
		private ManualResetEvent prepareCompleted;

		private EcuServices()
		{
			initialized = false;
			this.syncRoot = new object();
			// One reader serves both the metadata lookups here and ConnectionManager's
			// enabled-token reads, so the definitions opened by Initialize are the ones both see.
			NativeTokenReader reader = new NativeTokenReader();
			this.tokenReader = reader;
			this.connectionManager = new ConnectionManager(reader);
			this.prepareCompleted = new ManualResetEvent(false);
		}

		public static EcuServices Instance
		{
			get
			{
				// The null check and the creation happen under instanceLock, so threads racing on
				// first access all receive the same object.
				lock (instanceLock)
				{
					if (instance == null)
					{
						instance = new EcuServices();
					}
					return instance;
				}
			}
		}

		/// <summary>
		/// Opens the module definitions of the ICL data-files folder for the lookups below.
		/// </summary>
		public virtual void Initialize(string iclDatafilesFolderPath)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				// initialized is set only after Open returns, so an Open that throws leaves it
				// false.
				this.tokenReader.Open(iclDatafilesFolderPath);
				initialized = true;
			}
			// GC.KeepAlive keeps this instance reachable until the delegated work has returned;
			// each method below ends the same way.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The metadata lookups from here through GetDependencyInfo each forward to the matching
		/// Read method of the shared NativeTokenReader under the syncRoot guard and return what it
		/// returns.
		/// </summary>
		public virtual IParameterProperties GetTokenProperties(int token, int definitionId)
		{
			IParameterProperties properties;
			using (new ReleaseGuard(this.syncRoot))
			{
				properties = this.tokenReader.ReadTokenProperties(token, definitionId);
			}
			GC.KeepAlive(this);
			return properties;
		}

		public virtual IList<int> GetUsages(int definitionId)
		{
			IList<int> usages;
			using (new ReleaseGuard(this.syncRoot))
			{
				usages = this.tokenReader.ReadUsages(definitionId);
			}
			GC.KeepAlive(this);
			return usages;
		}

		public virtual IList<int> GetTokens(int definitionId)
		{
			IList<int> tokens;
			using (new ReleaseGuard(this.syncRoot))
			{
				tokens = this.tokenReader.ReadTokens(definitionId);
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public virtual IList<int> GetArrays(int definitionId)
		{
			IList<int> arrays;
			using (new ReleaseGuard(this.syncRoot))
			{
				arrays = this.tokenReader.ReadArrays(definitionId);
			}
			GC.KeepAlive(this);
			return arrays;
		}

		public virtual IList<int> GetTokensForUsage(int usageId, int definitionId)
		{
			IList<int> tokens;
			using (new ReleaseGuard(this.syncRoot))
			{
				tokens = this.tokenReader.ReadTokensForUsage(usageId, definitionId);
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public virtual IList<int> GetTokensForArray(int arrayId, int definitionId)
		{
			IList<int> tokens;
			using (new ReleaseGuard(this.syncRoot))
			{
				tokens = this.tokenReader.ReadTokensForArray(arrayId, definitionId);
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public virtual IList<IDependencyDefinition> GetDependencyInfo(int token, int definitionId)
		{
			IList<IDependencyDefinition> dependencies;
			using (new ReleaseGuard(this.syncRoot))
			{
				dependencies = this.tokenReader.ReadDependencyInfo(token, definitionId);
			}
			GC.KeepAlive(this);
			return dependencies;
		}

		/// <summary>
		/// A configuration that ConnectionManager rejects still replaces the stored one, and the
		/// stored one later decides how PrepareConnection runs.
		/// </summary>
		public virtual void Connect(IDictionary<int, ECUIdentifyInfo> identifiedModules, int moduleId,
			IConnectionConfiguration configuration)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.ConnectWithConfiguration(identifiedModules, moduleId, configuration);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Requires a prior Connect: with no stored configuration GetConfiguration returns null and
		/// the ConnectionType read throws.
		/// </summary>
		public virtual void PrepareConnection(int moduleId, int sourceAddress)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				// Use a fresh event before the work starts, so a CheckGroupReadDependencies call made now
				// waits for this run rather than an earlier one.
				this.prepareCompleted = new ManualResetEvent(false);
				PrepareConnectionState state = new PrepareConnectionState(this.connectionManager, moduleId, sourceAddress, this.syncRoot, this.prepareCompleted);
				// The reset runs inline only for a physical configuration that does not ask for
				// asynchronous preparation, and then the event is already set when this method
				// returns. In that inline case ResetTokens enters further guards on the same
				// syncRoot from inside this scope. Every other case starts a Task and returns
				// before the reset finishes.
				if (ConnectionType.Physical == this.connectionManager.GetConfiguration().ConnectionType
					&& !((IPhysicalConnectionConfiguration)this.connectionManager.GetConfiguration()).PrepareConnectionAsynchronously)
				{
					RunPrepareConnection(state);
				}
				else
				{
					// The Task is not awaited here; callers learn that the reset has finished only
					// through prepareCompleted, which the finally in RunPrepareConnection sets.
					new Task(RunPrepareConnection, (object)state).Start();
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void Disconnect(int moduleId)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.Disconnect(moduleId);
			}
			GC.KeepAlive(this);
		}

		public virtual void PingModule(int moduleId, int sourceAddress)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.CheckModuleStatus(moduleId, sourceAddress);
			}
			GC.KeepAlive(this);
		}

		public virtual IParameterValue GetParameterValue(int moduleId, int sourceAddress, int token)
		{
			IParameterValue value;
			using (new ReleaseGuard(this.syncRoot))
			{
				value = this.connectionManager.GetParameterValue(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return value;
		}

		public virtual void SetParameterValue(int moduleId, int sourceAddress, int token, object value)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.SetParameterValue(moduleId, sourceAddress, token, value);
			}
			GC.KeepAlive(this);
		}

		public virtual IParameterValue GetArrayValue(int moduleId, int sourceAddress, int arrayId)
		{
			IParameterValue value;
			using (new ReleaseGuard(this.syncRoot))
			{
				value = this.connectionManager.GetArrayValue(moduleId, sourceAddress, arrayId);
			}
			GC.KeepAlive(this);
			return value;
		}

		public virtual IParameterValues GetParameterValues(int moduleId, int sourceAddress, IList<int> tokens, out IList<int> failedTokens)
		{
			IParameterValues values;
			using (new ReleaseGuard(this.syncRoot))
			{
				values = this.connectionManager.GetParameterValues(moduleId, sourceAddress, tokens, out failedTokens);
			}
			GC.KeepAlive(this);
			return values;
		}

		public virtual IList<int> SetParameterValues(int moduleId, int sourceAddress, IDictionary<int, object> values)
		{
			IList<int> result;
			using (new ReleaseGuard(this.syncRoot))
			{
				result = this.connectionManager.SetParameterValues(moduleId, sourceAddress, values);
			}
			GC.KeepAlive(this);
			return result;
		}

		public virtual object GetDataServer(int moduleId, int sourceAddress)
		{
			object dataServer;
			using (new ReleaseGuard(this.syncRoot))
			{
				dataServer = this.connectionManager.GetDataServer(moduleId, sourceAddress);
			}
			GC.KeepAlive(this);
			return dataServer;
		}

		public virtual object GetDeviceControl(int moduleId, int sourceAddress)
		{
			object deviceControl;
			using (new ReleaseGuard(this.syncRoot))
			{
				deviceControl = this.connectionManager.GetDeviceControl(moduleId, sourceAddress);
			}
			GC.KeepAlive(this);
			return deviceControl;
		}

		/// <summary>
		/// Forwards to ConnectionManager.WaitForTokens, which removes the listed source addresses
		/// from the module in order.
		/// </summary>
		public virtual void RemoveModules(IList<int> sourceAddresses, int moduleId)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.WaitForTokens(sourceAddresses, moduleId);
			}
			GC.KeepAlive(this);
		}

		public virtual ISystemProperties ConnectToSimulator(int moduleId, ISimulatorConnectionConfiguration configuration)
		{
			ISystemProperties properties;
			using (new ReleaseGuard(this.syncRoot))
			{
				properties = this.connectionManager.ConnectToSimulator(moduleId, configuration);
			}
			GC.KeepAlive(this);
			return properties;
		}

		public virtual void RevalidateModule(int moduleId, int sourceAddress)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.RevalidateModule(moduleId, sourceAddress);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unlike the other operations, this read does not enter the syncRoot guard.
		/// </summary>
		public virtual string GetFirmwareVersion(int moduleId)
		{
			String version = this.connectionManager.GetFirmwareVersion(moduleId);
			GC.KeepAlive(this);
			return version;
		}

		/// <summary>
		/// The bool is marshalled as a single byte to native callers; the other bool-returning
		/// methods below do the same.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsReadBlocked(int moduleId, int sourceAddress, int token)
		{
			bool blocked;
			using (new ReleaseGuard(this.syncRoot))
			{
				blocked = this.connectionManager.IsReadBlocked(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return blocked;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsWriteBlocked(int moduleId, int sourceAddress, int token)
		{
			bool blocked;
			using (new ReleaseGuard(this.syncRoot))
			{
				blocked = this.connectionManager.IsWriteBlocked(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return blocked;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsWritable(int moduleId, int sourceAddress, int token)
		{
			bool writable;
			using (new ReleaseGuard(this.syncRoot))
			{
				writable = this.connectionManager.IsWritable(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return writable;
		}

		public virtual void SetDesiredValue(int moduleId, int sourceAddress, int token, object value)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.SetDesiredValue(moduleId, sourceAddress, token, value);
			}
			GC.KeepAlive(this);
		}

		public virtual object GetDesiredValue(int moduleId, int sourceAddress, int token)
		{
			object value;
			using (new ReleaseGuard(this.syncRoot))
			{
				value = this.connectionManager.GetDesiredValue(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool HasDesiredValue(int moduleId, int sourceAddress, int token)
		{
			bool hasValue;
			using (new ReleaseGuard(this.syncRoot))
			{
				hasValue = this.connectionManager.HasDesiredValue(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return hasValue;
		}

		public virtual void ClearDesiredValue(int moduleId, int sourceAddress, int token)
		{
			using (new ReleaseGuard(this.syncRoot))
			{
				this.connectionManager.ClearDesiredValue(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
		}

		public virtual IParameterValue GetLowerLimit(int moduleId, int sourceAddress, int token)
		{
			IParameterValue limit;
			using (new ReleaseGuard(this.syncRoot))
			{
				limit = this.connectionManager.GetLowerLimit(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return limit;
		}

		public virtual IParameterValue GetUpperLimit(int moduleId, int sourceAddress, int token)
		{
			IParameterValue limit;
			using (new ReleaseGuard(this.syncRoot))
			{
				limit = this.connectionManager.GetUpperLimit(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return limit;
		}

		public virtual IList<int> GetDependencyTokens(int moduleId, int sourceAddress, int token, RuleType ruleType)
		{
			IList<int> tokens;
			using (new ReleaseGuard(this.syncRoot))
			{
				tokens = this.connectionManager.GetDependencyTokens(moduleId, sourceAddress, token, ruleType);
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public virtual IList<IDependencyDefinition> CheckDependencies(int moduleId, int sourceAddress, int token)
		{
			IList<IDependencyDefinition> dependencies;
			using (new ReleaseGuard(this.syncRoot))
			{
				dependencies = this.connectionManager.CheckDependencies(moduleId, sourceAddress, token);
			}
			GC.KeepAlive(this);
			return dependencies;
		}

		public virtual IList<int> CheckGroupReadDependencies(int moduleId, int sourceAddress, ref IList<int> tokens)
		{
			// The wait happens outside the guard, because the background ResetTokens enters
			// ReleaseGuard scopes on this same syncRoot, and the event is set only after
			// ResetTokens returns or throws. The event waited on is the one current at call time;
			// a PrepareConnection started later replaces the field but not this wait.
			this.prepareCompleted.WaitOne();
			IList<int> result;
			using (new ReleaseGuard(this.syncRoot))
			{
				result = this.connectionManager.CheckGroupReadDependencies(moduleId, sourceAddress, ref tokens);
			}
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Static and typed object so it fits Task's Action&lt;object&gt; constructor as well as
		/// the direct inline call.
		/// </summary>
		private static void RunPrepareConnection(object state)
		{
			PrepareConnectionState prepareState = (PrepareConnectionState)state;
			try
			{
				// valueState is passed by ref and holds the service's syncRoot, so the reset's
				// guards use the same object as the public methods.
				prepareState.connectionManager.ResetTokens(prepareState.moduleId, prepareState.sourceAddress, ref prepareState.valueState);
			}
			finally
			{
				// Set in finally so waiters in CheckGroupReadDependencies are released even when
				// ResetTokens throws, for example when FindSource rejects an unknown source
				// address.
				prepareState.completedEvent.Set();
			}
		}
	}
}
