// Stand-in for the native ICL library (the ECU-module access library that EcuModuleAccess calls
// through P/Invoke), which cannot be had: the entry points EcuModuleAccess calls, over records it
// only points at (each record holds the number of a managed object here). Definitions come from
// the ICL data-files folder (ModuleDefinitions). The one port it can open is its simulator's:
// a simulated source answers at each address its definition lists, and its token values are kept
// in memory, starting at the definition's values. It has no datalink adapter driver, so opening
// a physical port reports InterfaceNotConnected.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace EcuModuleAccess
{
    /// <summary>Status of an ICL call; 0 is success.</summary>
    public enum ModuleStatus
    {
        NoError = 0,
        InterfaceNotConnected,
        NoResponse,
        ResponseInvalid,
        ProtocolSpecific,
        Busy,
        Generic,
        NotWriteable,
        ConfigurationNeeded
    }

    /// <summary>The opened definitions of an ICL data-files folder.</summary>
    public struct NativeModuleHandle
    {
        internal int Id;
    }

    public struct iclPort
    {
        internal int Id;
    }

    public struct ModuleRecord
    {
        internal int Id;
    }

    public struct iclGroup
    {
        internal int Id;
    }

    /// <summary>A source record starts with its group, so a source pointer is also a group pointer.</summary>
    public struct SourceRecord
    {
        internal iclGroup Group;
    }

    public static unsafe class NativeMethods
    {
        private class Port
        {
            public bool Simulator;
            public string FirmwareVersion;
        }

        private class Module
        {
            public Port Port;
            public ModuleDefinitions Definitions;
            public readonly List<IntPtr> Sources = new List<IntPtr>();
        }

        private class Source
        {
            public uint Address;
            public ushort DefinitionId;
            public ModuleDefinition Definition;
            public bool Simulated;
            public readonly Dictionary<uint, string> Values = new Dictionary<uint, string>();
            public readonly Dictionary<uint, object> DesiredValues = new Dictionary<uint, object>();
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<int, object> records = new Dictionary<int, object>();
        private static int nextId = 1;

        public static NativeModuleHandle* OpenDefinitions(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !System.IO.Directory.Exists(folder))
            {
                return null;
            }
            NativeModuleHandle* handle = (NativeModuleHandle*)Marshal.AllocHGlobal(sizeof(NativeModuleHandle));
            handle->Id = Keep(new ModuleDefinitions(folder));
            return handle;
        }

        public static void ReleaseModule(NativeModuleHandle* handle, ushort definitionId)
        {
            lock (sync)
            {
                ModuleDefinitions definitions = Definitions(handle);
                if (definitions != null)
                {
                    definitions.Release(definitionId);
                }
            }
        }

        public static int GetUsageCount(NativeModuleHandle* handle, ushort definitionId)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            return definition == null ? 0 : definition.Usages.Count;
        }

        public static ushort GetUsageAt(NativeModuleHandle* handle, ushort definitionId, ushort index)
        {
            return new List<ushort>(Definition(handle, definitionId).Usages.Keys)[index];
        }

        public static int GetUsageTokenCount(NativeModuleHandle* handle, ushort definitionId, ushort usage)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            return definition == null ? 0 : definition.UsageTokens(usage).Count;
        }

        public static uint GetUsageTokenAt(NativeModuleHandle* handle, ushort definitionId, ushort usage, ushort index)
        {
            return Definition(handle, definitionId).UsageTokens(usage)[index];
        }

        /// <summary>Tokens of an array; array 0 counts every token of the definition.</summary>
        public static int GetTokenCount(NativeModuleHandle* handle, ushort definitionId, ushort array)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            return definition == null ? 0 : definition.TokensOf(array).Count;
        }

        public static uint GetTokenAt(NativeModuleHandle* handle, ushort definitionId, ushort index, ushort array)
        {
            return Definition(handle, definitionId).TokensOf(array)[index];
        }

        public static int GetArrayCount(NativeModuleHandle* handle, ushort definitionId)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            return definition == null ? 0 : definition.Arrays.Count;
        }

        public static ushort GetArrayAt(NativeModuleHandle* handle, ushort definitionId, ushort index)
        {
            return new List<ushort>(Definition(handle, definitionId).Arrays.Keys)[index];
        }

        /// <summary>False when the definition has no such token.</summary>
        public static bool GetTokenInfo(NativeModuleHandle* handle, ushort definitionId, uint token, out TokenInfo info)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            info = default(TokenInfo);
            return definition != null && definition.TokenInfos.TryGetValue(token, out info);
        }

        public static int GetDependencyCount(NativeModuleHandle* handle, ushort definitionId, uint token)
        {
            ModuleDefinition definition = Definition(handle, definitionId);
            return definition == null ? 0 : definition.DependenciesOf(token).Count;
        }

        public static DependencyInfo GetDependencyAt(NativeModuleHandle* handle, ushort definitionId, uint token, ushort index)
        {
            return Definition(handle, definitionId).DependenciesOf(token)[index];
        }

        /// <summary>Opens a datalink adapter; the stand-in has no adapter driver.</summary>
        public static iclPort* OpenPort(string iniFileName, int deviceId, string protocol, out ModuleStatus status)
        {
            status = ModuleStatus.InterfaceNotConnected;
            return null;
        }

        /// <summary>Opens the library's simulator, which reports this library's version as its firmware.</summary>
        public static iclPort* OpenSimulatorPort(int simulatorType)
        {
            iclPort* port = (iclPort*)Marshal.AllocHGlobal(sizeof(iclPort));
            port->Id = Keep(new Port { Simulator = true, FirmwareVersion = typeof(NativeMethods).Assembly.GetName().Version.ToString() });
            return port;
        }

        public static void ClosePort(iclPort* port)
        {
            if (port != null)
            {
                Drop(port->Id, (IntPtr)port);
            }
        }

        public static string GetFirmwareVersion(iclPort* port)
        {
            return port == null ? null : Get<Port>(port->Id).FirmwareVersion;
        }

        public static ModuleRecord* CreateModule(iclPort* port, NativeModuleHandle* definitions)
        {
            ModuleRecord* module = (ModuleRecord*)Marshal.AllocHGlobal(sizeof(ModuleRecord));
            module->Id = Keep(new Module { Port = port == null ? null : Get<Port>(port->Id), Definitions = Definitions(definitions) });
            return module;
        }

        public static void DestroyModule(ModuleRecord* module)
        {
            foreach (IntPtr source in Get<Module>(module->Id).Sources)
            {
                Drop(((SourceRecord*)source)->Group.Id, source);
            }
            Drop(module->Id, (IntPtr)module);
        }

        /// <summary>Adds a source of an identified ECU; ConfigurationNeeded when its definition is not in the data files.</summary>
        public static ModuleStatus AddSource(ModuleRecord* module, uint address, ushort definitionId)
        {
            Module record = Get<Module>(module->Id);
            ModuleDefinition definition = record.Definitions == null ? null : record.Definitions.Find(definitionId);
            Add(record, new Source { Address = address, DefinitionId = definitionId, Definition = definition });
            return definition == null ? ModuleStatus.ConfigurationNeeded : ModuleStatus.NoError;
        }

        /// <summary>Adds a simulated source at each address the definition lists, each with the definition's values.</summary>
        public static ModuleStatus AddSimulatedSources(ModuleRecord* module, ushort definitionId)
        {
            Module record = Get<Module>(module->Id);
            ModuleDefinition definition = record.Definitions == null ? null : record.Definitions.Find(definitionId);
            if (definition == null || record.Port == null || !record.Port.Simulator)
            {
                return ModuleStatus.ConfigurationNeeded;
            }
            foreach (uint address in definition.Sources)
            {
                Source source = new Source { Address = address, DefinitionId = definitionId, Definition = definition, Simulated = true };
                foreach (KeyValuePair<uint, TokenInfo> token in definition.TokenInfos)
                {
                    source.Values[token.Key] = token.Value.Value;
                }
                Add(record, source);
            }
            return ModuleStatus.NoError;
        }

        public static int GetSourceCount(ModuleRecord* module)
        {
            return Get<Module>(module->Id).Sources.Count;
        }

        public static SourceRecord* GetSourceAt(ModuleRecord* module, ushort index)
        {
            return (SourceRecord*)Get<Module>(module->Id).Sources[index];
        }

        public static uint GetSourceAddress(SourceRecord* source)
        {
            return Get<Source>(source->Group.Id).Address;
        }

        public static int GetSourceDefinitionId(SourceRecord* source)
        {
            return Get<Source>(source->Group.Id).DefinitionId;
        }

        public static ModuleStatus RemoveSource(ModuleRecord* module, uint address)
        {
            Module record = Get<Module>(module->Id);
            foreach (IntPtr source in record.Sources)
            {
                if (Get<Source>(((SourceRecord*)source)->Group.Id).Address == address)
                {
                    lock (sync)
                    {
                        record.Sources.Remove(source);
                    }
                    Drop(((SourceRecord*)source)->Group.Id, source);
                    return ModuleStatus.NoError;
                }
            }
            return ModuleStatus.NoResponse;
        }

        /// <summary>NoResponse when no source has the address, ConfigurationNeeded when its definition is missing.</summary>
        public static ModuleStatus RevalidateSource(ModuleRecord* module, uint address)
        {
            foreach (IntPtr source in Get<Module>(module->Id).Sources)
            {
                Source record = Get<Source>(((SourceRecord*)source)->Group.Id);
                if (record.Address == address)
                {
                    return record.Definition == null ? ModuleStatus.ConfigurationNeeded : ModuleStatus.NoError;
                }
            }
            return ModuleStatus.NoResponse;
        }

        /// <summary>A simulated source always answers; an ECU behind a datalink cannot be reached here.</summary>
        public static ModuleStatus PingSource(SourceRecord* source)
        {
            return Get<Source>(source->Group.Id).Simulated ? ModuleStatus.NoError : ModuleStatus.NoResponse;
        }

        /// <summary>Reads a token; ProtocolSpecific (the module rejects it) when its definition has no such token.</summary>
        public static ModuleStatus GetValue(SourceRecord* source, uint token, out string value)
        {
            Source record = Get<Source>(source->Group.Id);
            value = null;
            if (!record.Simulated)
            {
                return ModuleStatus.NoResponse;
            }
            lock (sync)
            {
                return record.Values.TryGetValue(token, out value) ? ModuleStatus.NoError : ModuleStatus.ProtocolSpecific;
            }
        }

        /// <summary>
        /// Writes a token: NotWriteable for a read-only token, ProtocolSpecific for an unknown token
        /// or a number outside the token's limits.
        /// </summary>
        public static ModuleStatus SetValue(SourceRecord* source, uint token, string value)
        {
            Source record = Get<Source>(source->Group.Id);
            TokenInfo info;
            if (!record.Simulated)
            {
                return ModuleStatus.NoResponse;
            }
            if (!record.Definition.TokenInfos.TryGetValue(token, out info))
            {
                return ModuleStatus.ProtocolSpecific;
            }
            if (!info.Writable)
            {
                return ModuleStatus.NotWriteable;
            }
            if (info.Type != "String")
            {
                double number;
                if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                    || (info.Lower.Length > 0 && number < double.Parse(info.Lower, CultureInfo.InvariantCulture))
                    || (info.Upper.Length > 0 && number > double.Parse(info.Upper, CultureInfo.InvariantCulture)))
                {
                    return ModuleStatus.ProtocolSpecific;
                }
            }
            lock (sync)
            {
                record.Values[token] = value;
            }
            return ModuleStatus.NoError;
        }

        /// <summary>Resets a token of a group: its desired value is dropped.</summary>
        public static ModuleStatus ResetToken(iclGroup* group, uint token, long flags)
        {
            Source record = Get<Source>(group->Id);
            lock (sync)
            {
                record.DesiredValues.Remove(token);
            }
            return ModuleStatus.NoError;
        }

        public static void SetDesiredValue(SourceRecord* source, uint token, object value)
        {
            Source record = Get<Source>(source->Group.Id);
            lock (sync)
            {
                record.DesiredValues[token] = value;
            }
        }

        public static object GetDesiredValue(SourceRecord* source, uint token)
        {
            Source record = Get<Source>(source->Group.Id);
            object value;
            lock (sync)
            {
                return record.DesiredValues.TryGetValue(token, out value) ? value : null;
            }
        }

        public static bool HasDesiredValue(SourceRecord* source, uint token)
        {
            Source record = Get<Source>(source->Group.Id);
            lock (sync)
            {
                return record.DesiredValues.ContainsKey(token);
            }
        }

        private static void Add(Module module, Source source)
        {
            SourceRecord* record = (SourceRecord*)Marshal.AllocHGlobal(sizeof(SourceRecord));
            record->Group.Id = Keep(source);
            lock (sync)
            {
                module.Sources.Add((IntPtr)record);
            }
        }

        private static ModuleDefinitions Definitions(NativeModuleHandle* handle)
        {
            return handle == null ? null : Get<ModuleDefinitions>(handle->Id);
        }

        /// <summary>The definition, or null when the folder is not open or has no file for it.</summary>
        private static ModuleDefinition Definition(NativeModuleHandle* handle, ushort definitionId)
        {
            lock (sync)
            {
                ModuleDefinitions definitions = Definitions(handle);
                return definitions == null ? null : definitions.Find(definitionId);
            }
        }

        private static int Keep(object record)
        {
            lock (sync)
            {
                records[nextId] = record;
                return nextId++;
            }
        }

        private static T Get<T>(int id) where T : class
        {
            lock (sync)
            {
                object record;
                if (!records.TryGetValue(id, out record) || !(record is T))
                {
                    throw new InvalidOperationException("Invalid ICL handle.");
                }
                return (T)record;
            }
        }

        private static void Drop(int id, IntPtr memory)
        {
            lock (sync)
            {
                records.Remove(id);
            }
            Marshal.FreeHGlobal(memory);
        }
    }
}
