using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.CustomEvaluators;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.JALNOTEC.Kernel.EvaluatorServices;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Answers from the access rules the parameter metadata gives for a parameter on the ECU type
    /// at the source address: a parameter is blocked for an access when one of its rules for it is
    /// not met. A simple rule is met when its dependency parameter reads its value (or reads at all
    /// when it names none); a complex rule is a condition over parameter values ("@id" or a name),
    /// met when it holds (or, for RuleType.False, when it does not). Complex rules of RuleType
    /// Lower and Upper give the limits.
    /// </summary>
    class DependencyDefinitionProvider : IDependencyDefinitionProvider
    {
        #region Fields

        private object _syncRoot;
        private IParameterMetadataProvider _parameterMetadataProvider;
        private IConnection _connection;
        private IConfigMetadataProvider _configMetadataProvider;
        private Dictionary<EvaluatorType, IDependencyEvaluator> _evaluatorDictionary;
        private IDesiredValueManager _desiredValueManager;
        private IReader _customReader;

        #endregion

        #region Constructors

        public DependencyDefinitionProvider(IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IReader reader, IConnection connection)
        {
            _parameterMetadataProvider = parameterMetadataProvider;
            _configMetadataProvider = configMetadataProvider;
            _customReader = reader;
            _connection = connection;
            _syncRoot = new object();
            _evaluatorDictionary = new Dictionary<EvaluatorType, IDependencyEvaluator>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The reader the dependency parameters are read with.
        /// </summary>
        public IReader Reader
        {
            get { return _customReader; }
            set { _customReader = value; }
        }

        #endregion

        #region IDependencyDefinitionProvider Implementation

        /// <summary>
        /// A TIS the configuration metadata knows is supported; one with an enable parameter only
        /// where that parameter may be read.
        /// </summary>
        public bool IsTISSupported(int sourceAddress, int tisId)
        {
            ITISInformation tisInformation = _configMetadataProvider.GetTISInformation(tisId);
            if (tisInformation == null)
            {
                return false;
            }
            return tisInformation.EnableId == 0 || !IsReadBlocked(sourceAddress, tisInformation.EnableId);
        }

        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            return !AreRulesMet(sourceAddress, parameterId, AccessType.Read);
        }

        /// <summary>
        /// The actual source address is the first controller of the connection that may read the
        /// parameter; 0x00 when none may.
        /// </summary>
        public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
        {
            Tuple<bool, int> dependencyMet = IsParameterDependencyMetLegacy(parameterId);
            actualSourceAddress = dependencyMet.Item2;
            return !dependencyMet.Item1;
        }

        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            return !AreRulesMet(sourceAddress, parameterId, AccessType.Write);
        }

        public bool IsWritable(int sourceAddress, int parameterId)
        {
            return !IsWriteBlocked(sourceAddress, parameterId);
        }

        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            return DesiredValueManager(EvaluatorType.Standard).SetDesiredValue(sourceAddress, parameterId, desiredValue);
        }

        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            return DesiredValueManager(EvaluatorType.Standard).GetDesiredValue<T>(sourceAddress, parameterId);
        }

        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            return DesiredValueManager(EvaluatorType.Standard).HasDesiredValue(sourceAddress, parameterId);
        }

        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            return DesiredValueManager(EvaluatorType.Standard).ClearDesiredValue(sourceAddress, parameterId);
        }

        /// <summary>
        /// Both limit lookups return null for a parameter without a limit rule, so callers must
        /// handle a missing limit.
        /// </summary>
        public IParameterValue GetLowerLimit(int sourceAddress, int parameterId)
        {
            return GetLimit(sourceAddress, parameterId, RuleType.Lower);
        }

        public IParameterValue GetUpperLimit(int sourceAddress, int parameterId)
        {
            return GetLimit(sourceAddress, parameterId, RuleType.Upper);
        }

        /// <summary>
        /// One dependency definition for each read and write rule of the parameter; IsBlocking is
        /// 1 for a rule not met. The group checks return the blocked ids and leave the ref list
        /// unchanged.
        /// </summary>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress)
        {
            List<IDependencyDefinition> definitions = new List<IDependencyDefinition>();
            foreach (AccessType accessType in new[] { AccessType.Read, AccessType.Write })
            {
                foreach (IParameterRule rule in GetRules(sourceAddress, parameterId, accessType).Where(IsAccessRule))
                {
                    definitions.Add(new DependencyDefinition
                    {
                        ParameterID = parameterId,
                        DependencyParameterID = rule.DependencyParameterId,
                        AccessType = (int)rule.AccessType,
                        IsBlocking = IsRuleMet(sourceAddress, rule) ? 0 : 1
                    });
                }
            }
            return definitions;
        }

        public IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return parameterIds.Where(parameterId => IsReadBlocked(sourceAddress, parameterId)).ToList();
        }

        public IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return parameterIds.Where(parameterId => IsWriteBlocked(sourceAddress, parameterId)).ToList();
        }

        private Tuple<bool, int> IsParameterDependencyMetLegacy(int parameterId)
        {
            Tuple<List<int>, List<int>> dependencies = CheckParameterDependenciesLegacy(parameterId, SourceAddresses());
            return dependencies.Item1.Count > 0 ? Tuple.Create(true, dependencies.Item1[0]) : Tuple.Create(false, 0x00);
        }

        private Tuple<List<int>, List<int>> CheckConfigDependenciesLegacy(int parameterId, IList<int> sourceAddresses)
        {
            return null;
        }

        /// <summary>
        /// Splits the source addresses into those where the parameter may be read and the others.
        /// </summary>
        private Tuple<List<int>, List<int>> CheckParameterDependenciesLegacy(int parameterId, IList<int> sourceAddresses)
        {
            List<int> met = sourceAddresses.Where(sourceAddress => AreRulesMet(sourceAddress, parameterId, AccessType.Read)).ToList();
            return Tuple.Create(met, sourceAddresses.Except(met).ToList());
        }

        private EvaluatorType EvaluatorFromOwnership(int configId, int parameterId, AccessType accessType)
        {
            return default(EvaluatorType);
        }

        private IDependencyEvaluator HookupEvaluator(EvaluatorType evaluatorType)
        {
            IDependencyEvaluator evaluator;
            _evaluatorDictionary.TryGetValue(evaluatorType, out evaluator);
            return evaluator;
        }

        private IDesiredValueManager DesiredValueManager(EvaluatorType evaluatorType)
        {
            lock (_syncRoot)
            {
                if (_desiredValueManager == null)
                {
                    _desiredValueManager = new StandardDesiredValueManager(_connection.ConnectionId);
                }
                return _desiredValueManager;
            }
        }

        private bool AreRulesMet(int sourceAddress, int parameterId, AccessType accessType)
        {
            return GetRules(sourceAddress, parameterId, accessType).Where(IsAccessRule).All(rule => IsRuleMet(sourceAddress, rule));
        }

        private IEnumerable<IParameterRule> GetRules(int sourceAddress, int parameterId, AccessType accessType)
        {
            return _parameterMetadataProvider.GetRulesForParameter(parameterId, DetectType(sourceAddress), accessType) ?? Enumerable.Empty<IParameterRule>();
        }

        /// <summary>
        /// Limit rules say nothing about access.
        /// </summary>
        private static bool IsAccessRule(IParameterRule rule)
        {
            IComplexRule complexRule = rule as IComplexRule;
            return complexRule == null || (complexRule.RuleType != RuleType.Lower && complexRule.RuleType != RuleType.Upper);
        }

        private bool IsRuleMet(int sourceAddress, IParameterRule rule)
        {
            ISimpleRule simpleRule = rule as ISimpleRule;
            if (simpleRule != null)
            {
                IParameterValue value = _customReader.GetParameterValue(simpleRule.DependencyParameterId, sourceAddress, ReadProtocol());
                return value.ReadStatus == ECMServicesErrorCodes.NoError && (string.IsNullOrEmpty(simpleRule.Value) || ValuesMatch(value.ValueAs<string>(), simpleRule.Value));
            }
            IComplexRule complexRule = (IComplexRule)rule;
            ExpressionCondition condition = new ExpressionCondition(complexRule.Rule);
            condition.ValueNeeded += name => ReadNumber(sourceAddress, name);
            bool holds = (bool)condition.Evaluate();
            return complexRule.RuleType == RuleType.False ? !holds : holds;
        }

        private IParameterValue GetLimit(int sourceAddress, int parameterId, RuleType ruleType)
        {
            IComplexRule limitRule = GetRules(sourceAddress, parameterId, AccessType.Write).OfType<IComplexRule>().FirstOrDefault(rule => rule.RuleType == ruleType);
            if (limitRule == null)
            {
                return null;
            }
            ExpressionFormula formula = new ExpressionFormula(limitRule.Rule);
            formula.ValueNeeded += name => ReadNumber(sourceAddress, name);
            return new ParameterValue(parameterId, formula.Evaluate(), ParameterValueType.Decimal);
        }

        /// <summary>
        /// The value of the parameter a rule names ("@1234" or "@$1234" for an id, else its name);
        /// NaN when it cannot be read as a number, which fails the comparisons.
        /// </summary>
        private double ReadNumber(int sourceAddress, string name)
        {
            string parameterName = name.TrimStart('@', '$');
            int parameterId;
            object parameter = int.TryParse(parameterName, out parameterId) ? (object)parameterId : parameterName;
            IParameterValue value = _customReader.GetParameterValue(parameter, sourceAddress, ReadProtocol());
            double number;
            return value.ReadStatus == ECMServicesErrorCodes.NoError &&
                double.TryParse(value.ValueAs<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.NaN;
        }

        /// <summary>
        /// Numbers compare by value, other text without regard to case.
        /// </summary>
        private static bool ValuesMatch(string actual, string expected)
        {
            double actualNumber, expectedNumber;
            if (double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out actualNumber) &&
                double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out expectedNumber))
            {
                return actualNumber == expectedNumber;
            }
            return string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The detect type of the ECU at the source address; 0 when the connection has none there.
        /// </summary>
        private int DetectType(int sourceAddress)
        {
            if (_connection != null && _connection.Systems != null)
            {
                foreach (ISystem system in _connection.Systems)
                {
                    IECU ecu = system.GetECUByAddress(sourceAddress);
                    if (ecu != null)
                    {
                        return ecu.ECUDetectType;
                    }
                }
            }
            return 0;
        }

        private IList<int> SourceAddresses()
        {
            List<int> sourceAddresses = new List<int>();
            foreach (ISystem system in _connection.Systems)
            {
                sourceAddresses.AddRange(system.TorlalorECUs.Select(ecu => ecu.SourceAddress));
            }
            return sourceAddresses;
        }

        private Protocol ReadProtocol()
        {
            switch (_connection == null ? ConnectionType.J1939 : _connection.ConnectionType)
            {
                case ConnectionType.Image:
                    return Protocol.Image;
                case ConnectionType.Simulator:
                    return Protocol.Simulator;
                default:
                    return Protocol.J1939;
            }
        }

        #endregion
    }
}
