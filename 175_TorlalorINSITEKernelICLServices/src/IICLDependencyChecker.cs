/*
 * Declares the dependency checks for a token of a source on an ICL module, each named by module
 * id, source address and token. It covers whether a read or a write is blocked and whether the
 * token is writable, its lower and upper limits, the tokens it depends on by rule type, and a
 * desired value that can be set, read, tested and cleared.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ICLServices
{
    /// <summary>
    /// The token dependencies of a connected source: blocked reads and writes, limits, and the
    /// desired values held for tokens.
    /// </summary>
    public interface IICLDependencyChecker
    {
        bool IsReadBlocked(int moduleId, int sourceAddress, int token);

        bool IsWriteBlocked(int moduleId, int sourceAddress, int token);

        bool IsWritable(int moduleId, int sourceAddress, int token);

        void SetDesiredValue(int moduleId, int sourceAddress, int token, object value);

        object GetDesiredValue(int moduleId, int sourceAddress, int token);

        bool HasDesiredValue(int moduleId, int sourceAddress, int token);

        void ClearDesiredValue(int moduleId, int sourceAddress, int token);

        IParameterValue GetLowerLimit(int moduleId, int sourceAddress, int token);

        IParameterValue GetUpperLimit(int moduleId, int sourceAddress, int token);

        IList<int> GetDependencyTokens(int moduleId, int sourceAddress, int token, RuleType ruleType);

        IList<IDependencyDefinition> CheckDependencies(int moduleId, int sourceAddress, int token);

        /// <summary>
        /// The token list is passed by ref, so the call may hand the caller back a different list
        /// object in its place.
        /// </summary>
        IList<int> CheckGroupReadDependencies(int moduleId, int sourceAddress, ref IList<int> tokens);
    }
}
