using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// sub-group of groups
    /// </summary>
    /// <remarks>
    /// External usage must be restricted with the Exported Model Types
    /// - Exported Model Types: Types that are generally visible from other projects.
    /// </remarks>
    internal class Group : List<IParameter>, IGroup
    {
        private ECMServicesErrorCodes _lastStatus;

        public ECMServicesErrorCodes LastStatus
        {
            get { return this._lastStatus; }
            internal set { this._lastStatus = value; }
        }

#if PREGTIS45_LEFT_OUT // the PGN value lists (GetValues, GetStatus, GetPGNId), structure values and firmware connections it merges exist in no part; only the left-out group read calls it
        /// <summary>
        /// merge parameters into states of parameters in pgn.
        /// </summary>
        public void Merge(int sourceAddress, IParameterValues paramValues, ParameterFactory parameterFactory, ConnectionType connectionType)
        {
            // Each incoming value updates only the parameter in this group with the same id;
            // values with no match are skipped.
            foreach (var parameterValue in paramValues.GetValues())
            {
                var parameter = this.Get(parameterValue.ParameterId) as Parameter;
                if (parameter == null) continue;
                try
                {
                    // Unknown-typed values are still passed to SetValue, which infers their type
                    // itself.
                    if (parameterValue.ParameterValueType == Convert.ToInt64(ECMServicesCommonTypesPreGTIS45.ParameterValueType.Unknown))
                    {
                        parameter.SetValue(parameterValue, parameterFactory, true);
                    }
                    else
                    {
                        switch ((ECMServicesCommonTypesPreGTIS45.ParameterValueType)Convert.ToInt32(parameterValue.ParameterValueType))
                        {
                            // These are the only supported value types for this purpose.
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Array:
                                parameter.SetValue(parameterValue, parameterFactory, true);
                                break;
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Boolean:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Double:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Enum:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Int32:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Single:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.String:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.DateTime:
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Bit:
                                parameter.SetValue(parameterValue, parameterFactory, true);
                                break;
                            case ECMServicesCommonTypesPreGTIS45.ParameterValueType.Structure:
                                {
                                    // A structure payload read as a string goes to the field whose
                                    // key is the Unknown value type converted to text; when there
                                    // is no such field, nothing is written.
                                    var structureValue = (parameterValue as StructureParameterValue) != null ? Convert.ToString(((StructureParameterValue)parameterValue).RawValue) : null;
                                    if (structureValue != null)
                                    {
                                        var structBaseParameter = ((StructureParameter)parameter)[Convert.ToString(Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ParameterValueType.Unknown)] as Parameter;

                                        if (structBaseParameter != null)
                                            structBaseParameter.SetValue(new ParameterValueType(ECMServicesCommonTypesPreGTIS45.ParameterValueType.String, structureValue, structBaseParameter.DecimalPrecision), parameterFactory, true);
                                    }
                                    else
                                    {
                                        // This means that we probably dont have all the data here. 
                                        if ((connectionType & ConnectionType.Firmware) == ConnectionType.Firmware)
                                        {
                                            // On a firmware connection with no structure payload,
                                            // fields still marked not-initialized or 10011 are set
                                            // to Success, but only when the value reports no
                                            // errors.
                                            foreach (var param in ((StructureParameter)parameter).ParameterIds.Select(id => ((StructureParameter)parameter)[id]))
                                            {
                                                if ((param.LastReadStatus == ECMServicesErrorCodes.ErrorNotInitialized || param.LastReadStatus == (ECMServicesErrorCodes)10011) && parameterValue.GetStatus().Errors == null)
                                                    ((Parameter)param).LastReadStatus = ECMServicesErrorCodes.Success;
                                            }
                                        }
                                    }
                                }
                                break;
                            default:
                                // Unlisted types are logged and the value is dropped, but the
                                // status update below still runs.
                                SystemMessageLogger.Instance.Log(MessageType.ERROR, "Merge - Unable to cast or set parameter with id '" + parameter.Id + "'");
                                break;
                        }
                    }

                    // A status above 1 takes the code of the first reported error, which requires
                    // a non-empty Errors list; otherwise only a parameter still marked
                    // not-initialized becomes Success, and earlier error codes stay.
                    if (Convert.ToInt32(parameterValue.GetStatus().Status) > 1)
                    {
                        parameter.LastReadStatus = (ECMServicesErrorCodes)Convert.ToInt32(parameterValue.GetStatus().Errors[0].ECMErrorCode);
                    }
                    else
                    {
                        if (parameter.LastReadStatus == ECMServicesErrorCodes.ErrorNotInitialized)
                        {
                            parameter.LastReadStatus = ECMServicesErrorCodes.Success;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception affects only this parameter; the loop goes on with the
                    // remaining values.
                    SystemMessageLogger.Instance.Log(MessageType.ERROR, "Merge - " + ex.Message + " - PGN ID: " + paramValues.GetPGNId().ToString() + " -- parameter Id: " + parameterValue.ParameterId.ToString() + " -- Expecting: " + parameter.Definition.DataType + " -- Got: " + parameterValue.ParameterValueType);
                }
            }
        }

#endif
        /// <summary>
        /// Get parameters by parameter id
        /// </summary>
        public IParameter Get(int parameterId)
        {
            // Lookup is a linear scan; for duplicate ids the first match wins.
            return this.Where(e => e.Id == parameterId).FirstOrDefault();
        }
    }
}
