/*
 * Looks up token facts and dependency rules in the module definitions through the native handle
 * that Open stores. Each lookup narrows the definition id to ushort and the token to uint before
 * calling native code. ReadTokenProperties builds on ReadTokenInfo, so both throw InvalidToken the
 * same way. GC.KeepAlive after each native call keeps the reader reachable until the handle has
 * been used.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace EcuModuleAccess
{
    internal partial class NativeTokenReader
    {
        /// <summary>
        /// Opens the module definitions of the ICL data-files folder; until then every lookup finds
        /// nothing. A folder that does not exist throws InvalidICLDFPath.
        /// </summary>
        public unsafe void Open(string iclDatafilesFolderPath)
        {
            // A null result means the folder could not be opened; the previous handle is then
            // kept.
            NativeModuleHandle* opened = NativeMethods.OpenDefinitions(iclDatafilesFolderPath);
            if (opened == null)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidICLDFPath);
            }
            handle = opened;
            GC.KeepAlive(this);
        }

        public unsafe NativeModuleHandle* Handle => this.handle;

        /// <summary>What the definition says of a token; a token it does not hold throws InvalidToken.</summary>
        public unsafe TokenInfo ReadTokenInfo(int token, int definitionId)
        {
            TokenInfo info;
            // The casts wrap out-of-range numbers, so a token of -1 is looked up as 4294967295.
            if (!NativeMethods.GetTokenInfo(handle, (ushort)definitionId, (uint)token, out info))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidToken);
            }
            GC.KeepAlive(this);
            return info;
        }

        public IParameterProperties ReadTokenProperties(int token, int definitionId)
        {
            TokenInfo info = this.ReadTokenInfo(token, definitionId);
            ParameterProperties properties = new ParameterProperties(token);
            // Enum.Parse throws ArgumentException when the definition's type text names no
            // ParameterValueType member.
            properties.DataType = (ParameterValueType)Enum.Parse(typeof(ParameterValueType), info.Type);
            properties.Size = info.Size;
            properties.Decimal = info.Decimal;
            properties.Precision = info.Precision;
            properties.EnumerationId = info.EnumerationId;
            properties.UnitFamilyId = info.UnitFamilyId;
            properties.UnitId = info.UnitId;
            properties.IsWritable = info.Writable;
            properties.DetectType = definitionId;
            properties.DefinitionType = ParameterDefinitionType.Datafile;
            return properties;
        }

        public unsafe IList<IDependencyDefinition> ReadDependencyInfo(int token, int definitionId)
        {
            ushort id = (ushort)definitionId;
            // Entries are fetched one by one by index; a count of 0 returns an empty list.
            int count = NativeMethods.GetDependencyCount(handle, id, (uint)token);
            List<IDependencyDefinition> dependencies = new List<IDependencyDefinition>(count);
            for (int index = 0; index < count; index++)
            {
                DependencyInfo info = NativeMethods.GetDependencyAt(handle, id, (uint)token, (ushort)index);
                DependencyDefinition dependency = new DependencyDefinition();
                dependency.ID = info.Id;
                // ParameterID is always the token that was asked for; the native entry supplies
                // the token it depends on.
                dependency.ParameterID = token;
                dependency.DependencyParameterID = info.DependsOn;
                dependency.RuleType = info.Rule;
                dependency.IsBlocking = info.Blocking;
                dependency.AccessType = info.Access;
                dependencies.Add(dependency);
            }
            GC.KeepAlive(this);
            return dependencies;
        }
    }
}
