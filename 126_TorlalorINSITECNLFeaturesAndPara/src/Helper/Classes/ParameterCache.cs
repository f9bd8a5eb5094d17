/*
 * Caches per-module parameter objects and write-blocked flags in two nested maps, both keyed first
 * by module id and then by parameter id. For a key that is already present, the add methods keep
 * the existing entry and ignore the new one. The lookups differ: GetParameter returns null for a
 * missing key, while IsWriteBlocked needs ContainsDependencyInfo to be checked first.
 * RemoveParameterInfo deletes a parameter from both maps, but Cleanup empties only the parameter
 * map.
 */
using System;
using System.Collections.Generic;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{
    public class ParameterCache
    {
        private readonly Dictionary<int, int> modulesSettlingTimeMilliseconds;
        private object dataSourceInfo;
        /// <summary>
        /// Module id maps to parameter id, which maps to the cached parameter object.
        /// </summary>
        private Dictionary<int, Dictionary<string, IParameterOld>> parameterTable;
        /// <summary>
        /// Module id maps to parameter id, which maps to whether that parameter is write-blocked.
        /// </summary>
        private Dictionary<int, Dictionary<string, bool>> parameterDependency;

        public ParameterCache()
        {
            this.modulesSettlingTimeMilliseconds = new Dictionary<int, int>();
            this.parameterTable = new Dictionary<int, Dictionary<string, IParameterOld>>();
            this.parameterDependency = new Dictionary<int, Dictionary<string, bool>>();
        }

        private void SetDataSourceInfo()
        {
        }

        public void UpdateFEParametersInfo(ref FeatureExclusivityInfo feInfo)
        {
        }

        /// <summary>
        /// The first flag stored wins. Calling with (1, "P1", true) and then (1, "P1", false)
        /// leaves "P1" marked as write-blocked.
        /// </summary>
        public void AddParameterDependencyInfo(int moduleId, string parameterId, bool isWriteBlocked)
        {
            if (this.parameterDependency != null)
            {
                if (!this.parameterDependency.ContainsKey(moduleId))
                {
                    this.parameterDependency.Add(moduleId, new Dictionary<string, bool>());
                }
                if (!this.parameterDependency[moduleId].ContainsKey(parameterId))
                {
                    this.parameterDependency[moduleId].Add(parameterId, isWriteBlocked);
                }
            }
        }

        /// <summary>
        /// Indexes both dictionaries directly, so a missing module or parameter throws
        /// KeyNotFoundException. Call ContainsDependencyInfo first.
        /// </summary>
        public bool IsWriteBlocked(int moduleId, string parameterId)
        {
            return this.parameterDependency[moduleId][parameterId];
        }

        public bool ContainsDependencyInfo(int moduleId, string parameterId)
        {
            return this.parameterDependency.ContainsKey(moduleId) && this.parameterDependency[moduleId].ContainsKey(parameterId);
        }

        [CLSCompliant(false)]
        public IParameterOld GetParameter(int moduleId, string parameterId)
        {
            // Both levels are checked, so a missing module and a missing parameter both return
            // null instead of throwing.
            if (this.parameterTable.ContainsKey(moduleId) && this.parameterTable[moduleId].ContainsKey(parameterId))
            {
                return this.parameterTable[moduleId][parameterId];
            }
            return null;
        }

        /// <summary>
        /// Duplicate adds are ignored. After AddParameter(1, "P1", a) and then AddParameter(1,
        /// "P1", b), GetParameter(1, "P1") still returns a.
        /// </summary>
        [CLSCompliant(false)]
        public void AddParameter(int moduleId, string parameterId, IParameterOld parameter)
        {
            if (this.parameterTable != null)
            {
                if (!this.parameterTable.ContainsKey(moduleId))
                {
                    this.parameterTable.Add(moduleId, new Dictionary<string, IParameterOld>());
                }
                if (!this.parameterTable[moduleId].ContainsKey(parameterId))
                {
                  this.parameterTable[moduleId].Add(parameterId, parameter);
                }
            }
        }
        /// <summary>
        /// Missing keys are a no-op. The per-module dictionaries are left in place even when they
        /// become empty.
        /// </summary>
        public void RemoveParameterInfo(int moduleId, string parameterId)
        {
            if (this.parameterTable != null && this.parameterDependency != null)
            {
                if (this.parameterTable.ContainsKey(moduleId))
                {
                    if (this.parameterTable[moduleId].ContainsKey(parameterId))
                    {
                        this.parameterTable[moduleId].Remove(parameterId);
                    }
                }
                if (this.parameterDependency.ContainsKey(moduleId))
                {
                    if (this.parameterDependency[moduleId].ContainsKey(parameterId))
                    {
                        this.parameterDependency[moduleId].Remove(parameterId);
                    }
                }
            }
        }

        /// <summary>
        /// Only the parameter objects are cleared. Dependency flags survive, so
        /// ContainsDependencyInfo can still return true after Cleanup.
        /// </summary>
        public void Cleanup()
        {
            if (this.parameterTable != null)
            {
                this.parameterTable.Clear();
            }

        }
    }
}
