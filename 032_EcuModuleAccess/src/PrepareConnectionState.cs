/*
 * Carries the arguments of one token-reset run to RunPrepareConnection. valueState is a public
 * field so it can be passed by ref, and completedEvent is set when the run ends.
 */
using System;
using System.Threading;

namespace EcuModuleAccess
{
    internal class PrepareConnectionState
	{
        public ConnectionManager connectionManager;
        public int moduleId;
        public int sourceAddress;
        public Object valueState;
        public ManualResetEvent completedEvent;

		public PrepareConnectionState(ConnectionManager manager, int module, int address, object state, ManualResetEvent completed)
		{
			connectionManager = manager;
			moduleId = module;
			this.sourceAddress = address;
			valueState = state;
			this.completedEvent = completed;
		}
	}
}
