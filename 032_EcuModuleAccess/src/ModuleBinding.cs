/*
 * Pairs a module id with its native module record and port pointers; Module and Port return them
 * as stored.
 */
using System;

namespace EcuModuleAccess
{
    internal class ModuleBinding
	{
        private Int32 id;
        private unsafe ModuleRecord* module;
        private unsafe iclPort* port;

        public unsafe ModuleBinding(int id, ModuleRecord* module, iclPort* port)
		{
			this.id = id;
			this.module = module;
			this.port = port;
		}

		public unsafe ModuleRecord* Module => this.module;

		public unsafe iclPort* Port => this.port;
	}
}
