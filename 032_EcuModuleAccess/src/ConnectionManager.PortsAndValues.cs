using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace EcuModuleAccess
{
    /// <summary>
    /// Opens modules on a port (a datalink adapter or the ICL simulator), reads and writes the token
    /// values of their sources, and evaluates the token dependencies of the module definitions.
    /// </summary>
    internal partial class ConnectionManager
    {
        /// <summary>
        /// Opens the adapter's port and adds a source for each identified ECU (keyed by source
        /// address, its definition the ECM id). A port that does not open throws its status.
        /// </summary>
        public unsafe void ConnectPhysical(IDictionary<int, ECUIdentifyInfo> identifiedModules, int moduleId, IPhysicalConnectionConfiguration physicalConfiguration)
        {
            ModuleStatus status;
            iclPort* port = NativeMethods.OpenPort(physicalConfiguration.RP1201IniFileName, physicalConfiguration.RP1210DeviceId, physicalConfiguration.ProtocolString, out status);
            if (ModuleStatus.NoError != status)
            {
                throw new ECMServicesException(ErrorCodeMapper.ToErrorCode(status));
            }
            ModuleRecord* module = NativeMethods.CreateModule(port, this.tokenReader.Handle);
            // A source whose definition is missing is added all the same; RevalidateModule reports it.
            foreach (KeyValuePair<int, ECUIdentifyInfo> identified in identifiedModules)
            {
                NativeMethods.AddSource(module, (uint)identified.Key, (ushort)identified.Value.ECMID);
            }
            this.Bind(moduleId, module, port);
        }

        /// <summary>
        /// Opens the ICL simulator with the sources of the configuration's detect type. A detect type
        /// with no definition in the data files throws as RevalidateModule does.
        /// </summary>
        public unsafe ISystemProperties ConnectToSimulator(int moduleId, ISimulatorConnectionConfiguration simulatorConfiguration)
        {
            this.configuration = simulatorConfiguration;
            iclPort* port = NativeMethods.OpenSimulatorPort(simulatorConfiguration.SimulatorType);
            ModuleRecord* module = NativeMethods.CreateModule(port, this.tokenReader.Handle);
            ModuleStatus status = NativeMethods.AddSimulatedSources(module, (ushort)simulatorConfiguration.DetectType);
            if (ModuleStatus.NoError != status)
            {
                NativeMethods.DestroyModule(module);
                NativeMethods.ClosePort(port);
                throw new ECMServicesException(ModuleStatus.ConfigurationNeeded == status ? (ECMServicesErrorCodes)29 : ErrorCodeMapper.ToErrorCode(status));
            }
            this.Bind(moduleId, module, port);
            SystemProperties properties = new SystemProperties(moduleId);
            int count = NativeMethods.GetSourceCount(module);
            for (int index = 0; index < count; index++)
            {
                SourceRecord* source = NativeMethods.GetSourceAt(module, (ushort)index);
                ECUProperties ecu = new ECUProperties();
                ecu.SourceAddress = (int)NativeMethods.GetSourceAddress(source);
                ecu.DetectType = NativeMethods.GetSourceDefinitionId(source);
                properties.Add(ecu);
            }
            GC.KeepAlive(this);
            return properties;
        }

        /// <summary>
        /// Disables the module first, so a prepare still running stops, then closes it and its port.
        /// </summary>
        public unsafe void Disconnect(int moduleId)
        {
            ModuleBinding binding = modules[moduleId];
            this.moduleEnabled[moduleId] = false;
            modules.Remove(moduleId);
            NativeMethods.DestroyModule(binding.Module);
            NativeMethods.ClosePort(binding.Port);
            GC.KeepAlive(this);
        }

        public unsafe string GetFirmwareVersion(int moduleId)
        {
            string version = NativeMethods.GetFirmwareVersion(modules[moduleId].Port);
            GC.KeepAlive(this);
            return version;
        }

        /// <summary>The source's group, which serves its data.</summary>
        public unsafe object GetDataServer(int moduleId, int sourceAddress)
        {
            return new IntPtr(this.FindSource(moduleId, sourceAddress));
        }

        /// <summary>The port, which controls the device the source is reached through.</summary>
        public unsafe object GetDeviceControl(int moduleId, int sourceAddress)
        {
            this.FindSource(moduleId, sourceAddress);
            return new IntPtr(modules[moduleId].Port);
        }

        /// <summary>A read-blocked token throws ParameterReadBlocked; the source's refusal throws its status.</summary>
        public unsafe IParameterValue GetParameterValue(int moduleId, int sourceAddress, int token)
        {
            SourceRecord* source = this.FindSource(moduleId, sourceAddress);
            if (this.IsReadBlocked(moduleId, sourceAddress, token))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ParameterReadBlocked);
            }
            return this.ReadValue(source, token, 0);
        }

        /// <summary>Values of the tokens that could be read; the others are listed in failedTokens.</summary>
        public IParameterValues GetParameterValues(int moduleId, int sourceAddress, IList<int> tokens, out IList<int> failedTokens)
        {
            ParameterValues values = new ParameterValues();
            failedTokens = new List<int>();
            foreach (int token in tokens)
            {
                try
                {
                    values.Add(this.GetParameterValue(moduleId, sourceAddress, token));
                }
                catch (ECMServicesException)
                {
                    failedTokens.Add(token);
                }
            }
            return values;
        }

        /// <summary>The array's elements, in order, as the children of one Array value.</summary>
        public unsafe IParameterValue GetArrayValue(int moduleId, int sourceAddress, int arrayId)
        {
            SourceRecord* source = this.FindSource(moduleId, sourceAddress);
            IList<int> tokens = this.tokenReader.ReadTokensForArray(arrayId, NativeMethods.GetSourceDefinitionId(source));
            List<IParameterValue> elements = new List<IParameterValue>();
            for (int index = 0; index < tokens.Count; index++)
            {
                elements.Add(this.ReadValue(source, tokens[index], index));
            }
            return new ParameterValue(arrayId, null, ParameterValueType.Array, children: elements);
        }

        /// <summary>A write-blocked token throws ParameterWriteBlocked; the source's refusal throws its status.</summary>
        public unsafe void SetParameterValue(int moduleId, int sourceAddress, int token, object value)
        {
            SourceRecord* source = this.FindSource(moduleId, sourceAddress);
            if (this.IsWriteBlocked(moduleId, sourceAddress, token))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ParameterWriteBlocked);
            }
            ModuleStatus status = NativeMethods.SetValue(source, (uint)token, Convert.ToString(value, CultureInfo.InvariantCulture));
            if (ModuleStatus.NoError != status)
            {
                throw new ECMServicesException(ErrorCodeMapper.ToErrorCode(status));
            }
            GC.KeepAlive(this);
        }

        /// <summary>Writes each value; returns the tokens that could not be written.</summary>
        public IList<int> SetParameterValues(int moduleId, int sourceAddress, IDictionary<int, object> values)
        {
            List<int> failedTokens = new List<int>();
            foreach (KeyValuePair<int, object> value in values)
            {
                try
                {
                    this.SetParameterValue(moduleId, sourceAddress, value.Key, value.Value);
                }
                catch (ECMServicesException)
                {
                    failedTokens.Add(value.Key);
                }
            }
            return failedTokens;
        }

        public unsafe bool IsWritable(int moduleId, int sourceAddress, int token)
        {
            return this.tokenReader.ReadTokenInfo(token, NativeMethods.GetSourceDefinitionId(this.FindSource(moduleId, sourceAddress))).Writable;
        }

        public bool IsReadBlocked(int moduleId, int sourceAddress, int token)
        {
            return this.IsBlocked(moduleId, sourceAddress, token, AccessType.Read);
        }

        public bool IsWriteBlocked(int moduleId, int sourceAddress, int token)
        {
            return this.IsBlocked(moduleId, sourceAddress, token, AccessType.Write);
        }

        public unsafe void SetDesiredValue(int moduleId, int sourceAddress, int token, object value)
        {
            NativeMethods.SetDesiredValue(this.FindSource(moduleId, sourceAddress), (uint)token, value);
            GC.KeepAlive(this);
        }

        /// <summary>Null when no desired value is held.</summary>
        public unsafe object GetDesiredValue(int moduleId, int sourceAddress, int token)
        {
            return NativeMethods.GetDesiredValue(this.FindSource(moduleId, sourceAddress), (uint)token);
        }

        public unsafe bool HasDesiredValue(int moduleId, int sourceAddress, int token)
        {
            return NativeMethods.HasDesiredValue(this.FindSource(moduleId, sourceAddress), (uint)token);
        }

        /// <summary>Resetting a token drops its desired value.</summary>
        public unsafe void ClearDesiredValue(int moduleId, int sourceAddress, int token)
        {
            NativeMethods.ResetToken((iclGroup*)this.FindSource(moduleId, sourceAddress), (uint)token, 0L);
            GC.KeepAlive(this);
        }

        public IParameterValue GetLowerLimit(int moduleId, int sourceAddress, int token)
        {
            return this.ReadLimit(moduleId, sourceAddress, token, RuleType.Lower);
        }

        public IParameterValue GetUpperLimit(int moduleId, int sourceAddress, int token)
        {
            return this.ReadLimit(moduleId, sourceAddress, token, RuleType.Upper);
        }

        /// <summary>The tokens the token depends on by the given rule.</summary>
        public IList<int> GetDependencyTokens(int moduleId, int sourceAddress, int token, RuleType ruleType)
        {
            List<int> tokens = new List<int>();
            foreach (DependencyDefinition dependency in this.ReadDependencies(moduleId, sourceAddress, token))
            {
                if (dependency.RuleType == (int)ruleType)
                {
                    tokens.Add(dependency.DependencyParameterID);
                }
            }
            return tokens;
        }

        /// <summary>The dependencies of the token whose rule the source's present values do not meet.</summary>
        public IList<IDependencyDefinition> CheckDependencies(int moduleId, int sourceAddress, int token)
        {
            List<IDependencyDefinition> unmet = new List<IDependencyDefinition>();
            foreach (DependencyDefinition dependency in this.ReadDependencies(moduleId, sourceAddress, token))
            {
                if (!this.IsMet(moduleId, sourceAddress, dependency))
                {
                    unmet.Add(dependency);
                }
            }
            return unmet;
        }

        /// <summary>Returns the read-blocked tokens and leaves the readable ones in tokens.</summary>
        public IList<int> CheckGroupReadDependencies(int moduleId, int sourceAddress, ref IList<int> tokens)
        {
            List<int> blocked = new List<int>();
            List<int> readable = new List<int>();
            foreach (int token in tokens)
            {
                (this.IsReadBlocked(moduleId, sourceAddress, token) ? blocked : readable).Add(token);
            }
            tokens = readable;
            return blocked;
        }

        private unsafe void Bind(int moduleId, ModuleRecord* module, iclPort* port)
        {
            modules[moduleId] = new ModuleBinding(moduleId, module, port);
            this.moduleEnabled[moduleId] = true;
        }

        private unsafe IParameterValue ReadValue(SourceRecord* source, int token, int index)
        {
            string text;
            ModuleStatus status = NativeMethods.GetValue(source, (uint)token, out text);
            if (ModuleStatus.NoError != status)
            {
                throw new ECMServicesException(ErrorCodeMapper.ToErrorCode(status));
            }
            return new ParameterValue(token, text, this.tokenReader.ReadTokenProperties(token, NativeMethods.GetSourceDefinitionId(source)).DataType, index: index);
        }

        /// <summary>The value of the token the rule names, else the definition's limit; null when there is none.</summary>
        private unsafe IParameterValue ReadLimit(int moduleId, int sourceAddress, int token, RuleType ruleType)
        {
            SourceRecord* source = this.FindSource(moduleId, sourceAddress);
            IList<int> limitTokens = this.GetDependencyTokens(moduleId, sourceAddress, token, ruleType);
            if (limitTokens.Count > 0)
            {
                return this.ReadValue(source, limitTokens[0], 0);
            }
            TokenInfo info = this.tokenReader.ReadTokenInfo(token, NativeMethods.GetSourceDefinitionId(source));
            string limit = RuleType.Lower == ruleType ? info.Lower : info.Upper;
            return string.IsNullOrEmpty(limit) ? null : new ParameterValue(token, limit, (ParameterValueType)Enum.Parse(typeof(ParameterValueType), info.Type));
        }

        private unsafe IList<IDependencyDefinition> ReadDependencies(int moduleId, int sourceAddress, int token)
        {
            return this.tokenReader.ReadDependencyInfo(token, NativeMethods.GetSourceDefinitionId(this.FindSource(moduleId, sourceAddress)));
        }

        /// <summary>A blocking dependency not met blocks the accesses it is for.</summary>
        private bool IsBlocked(int moduleId, int sourceAddress, int token, AccessType access)
        {
            foreach (DependencyDefinition dependency in this.CheckDependencies(moduleId, sourceAddress, token))
            {
                if (dependency.IsBlocking != 0 && (dependency.AccessType == (int)access
                    || dependency.AccessType == (int)AccessType.ReadWrite || dependency.AccessType == (int)AccessType.All))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True: the other token is nonzero; False: it is zero; Lower / Upper: the token is at least /
        /// at most the other token.
        /// </summary>
        private unsafe bool IsMet(int moduleId, int sourceAddress, DependencyDefinition dependency)
        {
            SourceRecord* source = this.FindSource(moduleId, sourceAddress);
            double other = this.ReadValue(source, dependency.DependencyParameterID, 0).ValueAs<double>();
            switch ((RuleType)dependency.RuleType)
            {
                case RuleType.True:
                    return other != 0;
                case RuleType.False:
                    return other == 0;
                case RuleType.Lower:
                    return this.ReadValue(source, dependency.ParameterID, 0).ValueAs<double>() >= other;
                default:
                    return this.ReadValue(source, dependency.ParameterID, 0).ValueAs<double>() <= other;
            }
        }
    }
}
