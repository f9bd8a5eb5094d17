/*
 * Answers parameter metadata questions by forwarding them to injected parameter and array
 * definitions. It adds only a fixed mapping from parameter id ranges to protocols and from
 * protocols to CBF file names. Most forwarding methods check that the definitions object they need
 * was supplied, and otherwise return null, false, 0 or ParameterDefinitionType.Undefined.
 * GetCBFForParameter builds on GetProtocolForParameter, so a change to the id ranges changes the
 * file chosen for a parameter as well.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
#pragma warning disable CS0618 // Type or member is obsolete

    /// <summary>
    /// Holds no state beyond the three references set at construction, so its methods can be called
    /// in any order.
    /// </summary>
    class ParameterMetadataProvider : IParameterMetadataProvider
    {
        readonly IParameterDefinitions _parameterDependencies;
        readonly IArrayDefinitions _arrayDefinitions;
        readonly MetadataProvider _metadataProvider;

        /// <summary>
        /// Either definitions argument may be null; the guarded methods below then fall back to
        /// their neutral result instead of throwing.
        /// </summary>
        public ParameterMetadataProvider(IParameterDefinitions parameterDefinitions, IArrayDefinitions arrayDefinitions, MetadataProvider provider)
        {
            _parameterDependencies = parameterDefinitions;
            _arrayDefinitions = arrayDefinitions;
            _metadataProvider = provider;
        }

        /// <summary>
        /// Exposes the injected array definitions as given, including null.
        /// </summary>
        public IArrayDefinitions ArrayDefinitions { get { return _arrayDefinitions; } }

        #region IParameterMetadataProvider impl

        public IParameterGroup GetNonStandardParamaters()
        {
            return _parameterDependencies != null ? _parameterDependencies.GetNonStandardParameters() : null;
        }

        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            return _parameterDependencies != null ? _parameterDependencies.GetParameterDefinition(ecuType, parameterId) : null;
        }

        public IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnID, int spnID)
        {
            return _parameterDependencies.GetJ1939BroadcastParameterDefinition(pgnID, spnID);
        }

        /// <summary>
        /// Each protocol owns a block of ten thousand ids, with the lower bound inclusive and the
        /// upper exclusive. For example, 25000 falls in 20000–29999 and gives J1939, while 9999,
        /// 60000 or a negative id gives Invalid.
        /// </summary>
        public Protocol GetProtocolForParameter(int parameterId)
        {
            Protocol protocol = Protocol.Invalid;

            if (parameterId >= 10000 && parameterId < 20000)
            {
                protocol = Protocol.CLD;
            }
            else if (parameterId >= 20000 && parameterId < 30000)
            {
                protocol = Protocol.J1939;
            }
            else if (parameterId >= 30000 && parameterId < 40000)
            {
                protocol = Protocol.KWP2000;
            }
            else if (parameterId >= 40000 && parameterId < 50000)
            {
                protocol = Protocol.CAN2_0;
            }
            else if (parameterId >= 50000 && parameterId < 60000)
            {
                protocol = Protocol.J1587_Parameters;
            }

            return protocol;
        }

        public string GetCBFForParameter(int parameterId)
        {
            // The file is chosen from the protocol of the id: 15000 maps to CLD and so to
            // ADV_BAS_CCL.cbf.
            var protocol = GetProtocolForParameter(parameterId);
            if (protocol == Protocol.CLD)
            {
                return "ADV_BAS_CCL.cbf";
            }
            else if (protocol == Protocol.J1939)
            {
                return "J1939_CCL.cbf";
            }
            else if (protocol == Protocol.KWP2000)
            {
                return "J1587_CCL.cbf";
            }
            else if (protocol == Protocol.CAN2_0)
            {
                return "CAN2_0_CCL.cbf";
            }
            else
            {
                // J1587_Parameters ids such as 55000, and ids outside every range, reach this
                // branch and give an empty string.
                return String.Empty;
            }
        }

        public IParameterGroup GetAllParameters(int ecuType)
        {
            return _parameterDependencies != null ? _parameterDependencies.GetParameters(ecuType) : null;
        }

        public bool ParameterHasRule(int parameterId, int ECUType, AccessType accessType)
        {
            return _parameterDependencies != null ? _parameterDependencies.ParameterHasRule(parameterId, ECUType, accessType) : false;
        }

        public bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction)
        {
            return _parameterDependencies != null ? _parameterDependencies.IsParameterNonStandard(parameterId, detectType, userAction) : false;
        }

        public string GetParameterConfigName(int parameterId)
        {
            return _parameterDependencies != null ? _parameterDependencies.GetParameterConfigName(parameterId) : null;
        }

        public int GetParameterId(string parameterConfigName)
        {
            // Returns 0 when no parameter definitions were supplied, so by the result alone a
            // caller cannot tell that case from a lookup that yields 0.
            return _parameterDependencies != null ? _parameterDependencies.GetParameterId(parameterConfigName) : 0;
        }

        public IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType)
        {
            // Returns null rather than an empty sequence when no definitions were supplied, so
            // callers that enumerate the result must check for null first.
            return _parameterDependencies != null ? _parameterDependencies.GetRulesForParameter(parameterId, detectType, accessType) : null;
        }

        public INonStandardParameterInfo GetNonStandardParameterInfo(int parameterId, int detectType)
        {
            return _parameterDependencies != null ? _parameterDependencies.GetNonStandardParameterInformation(parameterId, detectType) : null;
        }

        public ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId)
        {
            // The array lookup depends only on the array definitions, so it works even when the
            // parameter definitions are absent.
            return _arrayDefinitions != null ? _arrayDefinitions.GetCoreIIArrayInformation(arrayId) : null;
        }

        public IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType)
        {
            return _parameterDependencies != null ? _parameterDependencies.GetParametersWithRules(ecuType, accessType) : null;
        }

        /// <summary>
        /// Returns how the parameter is defined for the ECU type
        /// </summary>
        /// <param name="detectType">ECU type you want to search on</param>
        /// <param name="parameterId">Parameter Id to get defined by for</param>
        /// <returns>Definition type</returns>
        public ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId)
        {
            // Without parameter definitions, every id reports Undefined.
            return _parameterDependencies != null ? _parameterDependencies.GetParameterDefinedBy(detectType, parameterId) : ParameterDefinitionType.Undefined;
        }

        #endregion
    }
}
