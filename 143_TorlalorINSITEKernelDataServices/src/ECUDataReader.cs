using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
   internal partial class ECUDataReader : DataReader
    {
        /// <summary>
        /// Reads a parameter for a given controller
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="forceRead">forces the parameter to be read regardless of dependency resolution. Otherwise this
        /// parameter is only read if it already exists in the cache.</param>
        /// <returns>Parameter Value</returns>
        public override IParameter ReadParameter(int sourceAddress, int parameterId, bool forceRead)
        {
            // Without forceRead a parameter already read is taken from the factory's cache.
            if (!forceRead)
            {
                DataDefinitions.Parameter cached = _parameterFactory.GetParameter(sourceAddress, parameterId);
                if (cached.HasValue)
                {
                    return cached;
                }
            }

            return base.ReadParameter(sourceAddress, parameterId, forceRead);
        }

        /// <summary>
        /// Reads an array for a given controller
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="arrayId">Array ID</param>
        /// <param name="forceRead">forces the array to be read regardless of dependency resolution. Otherwise this
        /// array is only read if it already exists in the cache.</param>
        /// <returns>Array Value</returns>
        public override IArray ReadArray(int sourceAddress, int arrayId, bool forceRead)
        {
            // The factory keeps no arrays, so the array is read from the ECU each time; an array
            // the ECU does not have reads with its error and no elements.
            IParameterValue arrayValue;
            lock (_connection)
            {
                arrayValue = _reader.GetArrayValue(arrayId, sourceAddress, Protocols.GetProtocol(_connection.ConnectionType));
            }
            DataDefinitions.Array array = new DataDefinitions.Array(arrayId, _connection.ConnectionId, sourceAddress) { DependencyEvaluator = _dependencyEvaluator };
            array.SetValue(arrayValue, _parameterFactory, false);
            return array;
        }

        /// <summary>
        /// Reads an array of arrays for a given controller
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="arrayIds">Array ID</param>
        /// <param name="forceRead">forces the array to be read regardless of dependency resolution. Otherwise this array is only read if it
        /// already exists in the cache.</param>
        /// <returns>Array of Values</returns>
        public override IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds, bool forceRead)
        {
            // One array for each id, in the order of the ids.
            return arrayIds.Select(arrayId => ReadArray(sourceAddress, arrayId, forceRead)).ToList();
        }

        /// <summary>
        /// Reads all parameters included in the given group for the given controller.
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="groupForRead">Parameter group for read</param>
        /// <param name="forceRead">forces the parameter to be read regardless of dependency resolution. Otherwise this group is only read if it
        /// already exists in the cache.</param>
        /// <param name="checkDependency">checks for dependency of this group with other groups of parameters if forced read is true</param>
        /// <returns>Array of parameter values</returns>
        public override IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, bool forceRead, bool checkDependency)
        {
            // The group's parameters in its order. Those to read go to the ECU in one request:
            // without forceRead only those not read yet, and with checkDependency none whose read
            // its dependencies block (it keeps its last value). The group's status is the first
            // error read.
            Group group = new Group();
            List<object> parametersToRead = new List<object>();
            foreach (int parameterId in groupForRead)
            {
                DataDefinitions.Parameter parameter = _parameterFactory.GetParameter(sourceAddress, parameterId);
                group.Add(parameter);
                if ((forceRead || !parameter.HasValue) && !(checkDependency && _dependencyEvaluator.IsReadBlocked(sourceAddress, parameterId)))
                {
                    parametersToRead.Add(parameterId);
                }
            }

            if (parametersToRead.Count > 0)
            {
                IParameterValues values;
                lock (_connection)
                {
                    values = _reader.GetParameterValues(parametersToRead, sourceAddress, Protocols.GetProtocol(_connection.ConnectionType));
                }
                foreach (IParameterValue value in values)
                {
                    DataDefinitions.Parameter parameter = _parameterFactory.UpdateParameter(sourceAddress, value.ParameterAs<int>(), value, false);
                    if (group.LastStatus == ECMServicesErrorCodes.NoError)
                    {
                        group.LastStatus = parameter.LastReadStatus;
                    }
                }
            }

            return group;
        }

#if PREGTIS45_LEFT_OUT // the group caches (cacheGroups, groupableParams, DependencyId, ParamData) and the reader of dependencies it splits groups by exist in no part; only the left-out group read calls it
        /// <summary>
        /// Creates a list of subgroups of the parameter group such that parameters with dependencies will not be read twice during read operations.
        /// </summary>
        /// <param name="sourceAddress">Source Address</param>
        /// <param name="groupForRead">Group for Read</param>
        /// <param name="subGroups">A list of SubGroups of the original group</param>
        /// <param name="nonStandardParameters">A list of Parameters with non standard read</param>
        /// <param name="nonGroupReadParameters">A list of parameters which cannot be read in a group read fashion</param>
        /// <param name="checkDependency">Checks if the parameter has any Dependency</param>
        /// <returns>List of dependency definitions</returns>
        protected override List<int> CreateSubGroups(int sourceAddress, IParameterGroup groupForRead, ref List<SubGroup> subGroups, ref List<int> nonStandardParameters, ref List<int> nonGroupReadParameters, bool checkDependency)
        {
            // Stays null unless a dependency issue is found, so callers get null rather than an
            // empty list when there are none.
            List<int> dependencyIssues = null;

            // Each of the four caches below is matched on this group id and its own group type.
            var groupId = groupForRead.GroupId;

            // Store the relevant group caches. (Copying makes it cleaner)
            var groupCache = cacheGroups.FirstOrDefault(g => g.GroupType == GroupType.Group && g.GroupId == groupId);
            // The read, write and write-only caches are edited in place below, so changes persist
            // in cacheGroups.
            var readCache = cacheGroups.FirstOrDefault(g => g.GroupType == GroupType.Read && g.GroupId == groupId);
            var writeCache = cacheGroups.FirstOrDefault(g => g.GroupType == GroupType.Write && g.GroupId == groupId);
            var writeOnlyCache = cacheGroups.FirstOrDefault(g => g.GroupType == GroupType.WriteOnly && g.GroupId == groupId);

            // If any of the four caches is missing the group is left untouched and an empty list,
            // not null, is returned.
            if (groupCache == null
                || readCache == null
                || writeCache == null
                || writeOnlyCache == null)
                return new List<int>();

            // Get the parameters for this group
            IList<int> groupParamIds = groupableParams.Where(p => (groupCache.ParamIds.Contains(p.Key))).Select(p => p.Key).ToList();
            // Holds group parameters that could not be read.
            List<int> remainingParamIds = new List<int>();

            // The scheme here is as follows: 
            // 1. Check if the parameter has dependency, if not, add to readOnly.
            // 2. If it has dependency, check the "Precedence" - if the parameter has write dependency or both read and write, add to writeOnly.
            // 3. If the parameter has only read precedence, add to readOnly, and add all the associated parameters with the dependency into writeOnly.
            // 4. Add all the parameter dependencies into writeOnly list. If the dependency has only precedence "Read", add it to read list.
            // 5. Do not add any parameters to any list if they are already there. Duplicates must not be allowed.

            var dependencyId = new DependencyId();

            // Each parameter is read without forcing, so only those already cached contribute to
            // the dependency sets.
            foreach (var paramId in groupParamIds)
            {
                // Unforced read; a null result sends the id to the remaining list instead.
                IParameter param = ReadParameter(sourceAddress, paramId, false);

                if (param != null)
                {  
                    // The parameter's dependencies must be recorded before splitting so that the
                    // split sees them.
                    dependencyId.UpdateWithParameter(param);
                    SplitWithDependency(sourceAddress, param, ref nonStandardParameters, ref nonGroupReadParameters, ref dependencyId);
                }
                else
                {
                    // Unread parameters are still compared with the caches after the lists are
                    // built.
                    remainingParamIds.Add(paramId);
                }
            }

            // Only dependencies that are both read and write dependencies are checked for
            // outstanding issues.
            foreach(var depId in dependencyId.ReadDependencyIds.Intersect(dependencyId.WriteDependencyIds))
            {
                // A dependency that cannot be read is skipped and not reported as an issue.
                IParameter param = ReadParameter(sourceAddress, depId, false);

                if (param != null && checkDependency)
                {
                    // Checked only when checkDependency is true; otherwise no issues are ever
                    // collected.
                    IList<IDependencyDefinition> depDefList = reader.ReadDependencies(sourceAddress, param);

                    // A dependency that itself has unresolved dependencies is reported by its own
                    // id.
                    if (depDefList != null && depDefList.Count > 0)
                    {
                        if (dependencyIssues == null)
                        {
                            // Created on the first issue so a group without issues returns null.
                            dependencyIssues = new List<int>();
                        }

                        // The same id can be added once per pass; the intersect above yields each
                        // id only once.
                        dependencyIssues.Add(param.ParameterId);
                    }
                }
            }

            // Removing then adding moves each read-precedence id to the end of the read list,
            // keeping one copy and setting its order.
            foreach (var readPrecedenceParam in dependencyId.ReadPrecedenceDependencyIds)
            {
                if (readCache.ParamIds.Contains(readPrecedenceParam))
                {
                    // Removed first so the add below cannot make a duplicate.
                    readCache.ParamIds.Remove(readPrecedenceParam);
                }

                // Added after removal, so the id is always present exactly once and last so far.
                readCache.ParamIds.Add(readPrecedenceParam);
            }

            // Materialized once so the Except below does not recompute it for each element.
            var WriteReadPrecedenceParams = dependencyId.ReadDependencyIds.Intersect(dependencyId.WritePrecedenceDependencyIds).ToList();

            // Ids with both read and write precedence, except those that are also plain read
            // dependencies.
            foreach (var depPrecedenceParam in dependencyId.ReadPrecedenceDependencyIds.Intersect(dependencyId.WritePrecedenceDependencyIds).Except(WriteReadPrecedenceParams))
            {
                // Indexes ReadPrecedenceDependencies by the id; each id from the intersect is
                // assumed to have an entry.
                foreach (var readPrecedenceParam in dependencyId.ReadPrecedenceDependencies[depPrecedenceParam])
                {
                    // The parent id itself is not removed, so it keeps its place in the read list.
                    if (readCache.ParamIds.Contains(readPrecedenceParam) && !readPrecedenceParam.Equals(depPrecedenceParam))
                    {
                        readCache.ParamIds.Remove(readPrecedenceParam);
                    }

                    // Guards against a duplicate when the parent id was left in place above.
                    if (!readCache.ParamIds.Contains(readPrecedenceParam))
                    {
                        readCache.ParamIds.Add(readPrecedenceParam);
                    }

                    // Moves the parent id to the end of the write-only list, once for each of its
                    // read-precedence dependencies.
                    if (writeOnlyCache.ParamIds.Contains(depPrecedenceParam))
                    {
                        writeOnlyCache.ParamIds.Remove(depPrecedenceParam);
                    }

                    // Always added after removal, so the id ends up exactly once in the write-only
                    // list.
                    writeOnlyCache.ParamIds.Add(depPrecedenceParam);
                }
            }

            // Unlike the loop above, this covers every id with both precedences, including plain
            // read dependencies.
            foreach (var depPrecedenceParam in dependencyId.ReadPrecedenceDependencyIds.Intersect(dependencyId.WritePrecedenceDependencyIds))
            {
                // Indexes WritePrecedenceDependencies by the id; a missing entry would throw here.
                foreach(var depPrecedenceParamValue in dependencyId.WritePrecedenceDependencies[depPrecedenceParam])
                {
                    // The parent id is kept in place rather than moved.
                    if (writeOnlyCache.ParamIds.Contains(depPrecedenceParamValue) && !depPrecedenceParamValue.Equals(depPrecedenceParam))
                    {
                        writeOnlyCache.ParamIds.Remove(depPrecedenceParamValue);
                    }

                    // Prevents a duplicate when the parent id was left in place.
                    if (!writeOnlyCache.ParamIds.Contains(depPrecedenceParamValue))
                    {
                        writeOnlyCache.ParamIds.Add(depPrecedenceParamValue);
                    }

                    // The parent id is moved to the end of the read list on each inner pass.
                    if (readCache.ParamIds.Contains(depPrecedenceParam))
                    {
                        readCache.ParamIds.Remove(depPrecedenceParam);
                    }

                    // Always present exactly once after this step.
                    readCache.ParamIds.Add(depPrecedenceParam);
                }
                
            }

            // Ids with write precedence only go to the end of the write-only list and never to the
            // read list.
            foreach (var writeOnlyPrecedenceParam in dependencyId.WritePrecedenceDependencyIds.Except(dependencyId.ReadPrecedenceDependencyIds))
            {
                // Removed first so the id appears once.
                if (writeOnlyCache.ParamIds.Contains(writeOnlyPrecedenceParam))
                {
                    writeOnlyCache.ParamIds.Remove(writeOnlyPrecedenceParam);
                }

                // Added last so that it follows the ids placed by the loops above.
                writeOnlyCache.ParamIds.Add(writeOnlyPrecedenceParam);
            }

            // Parameters now placed in either list are no longer groupable, so they are not read
            // twice.
            groupableParams.RemoveWhere(p => writeOnlyCache.ParamIds.Contains(p.Key) || readCache.ParamIds.Contains(p.Key));

            // Only nonStandardParameters is changed here; an unread id not found in either list is
            // left as it is.
            foreach (var rippedParamId in remainingParamIds)
            {
                if(writeOnlyCache.ParamIds.Contains(rippedParamId) || readCache.ParamIds.Contains(rippedParamId))
                {
                    // Dropped from the non-standard list when it is already placed in the read or
                    // write-only list.
                    if (nonStandardParameters.Contains(rippedParamId))
                        nonStandardParameters.Remove(rippedParamId);
                    // Has no effect, since it is the last statement in the loop.
                    continue;
                }
            }

            // Every remaining non-standard parameter is forced into the write-only list.
            foreach (var nonPGParamId in nonStandardParameters)
            {
                // Guards against a duplicate in the write-only list.
                if (!writeOnlyCache.ParamIds.Contains(nonPGParamId))
                {
                    writeOnlyCache.ParamIds.Add(nonPGParamId);
                }

                // First throws if the id is not in groupableParams, for example when line 766
                // removed it.
                var groupReadParam = groupableParams.First(p => p.Key == nonPGParamId);

                // The entry is rebuilt with only its GroupId, dropping any other data it held.
                var removedGroupParam = new KeyValuePair<int, ParamData>(groupReadParam.Key, new ParamData { GroupId = groupReadParam.Value.GroupId });

                // The old entry is removed and the stripped one added, since a KeyValuePair cannot
                // be changed in place.
                groupableParams.Remove(groupReadParam);

                groupableParams.Add(removedGroupParam);
            }

            // Null when no issues were found, while the missing-cache case above returns an empty
            // list.
            return dependencyIssues;
        }

#endif
    }
}
