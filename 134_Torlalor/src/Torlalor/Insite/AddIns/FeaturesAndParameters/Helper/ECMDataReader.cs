using ECMSERVICESAPILib;
using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.DataDictionary;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.Insite.AddIns.FeaturesAndParameters;
using Torlalor.Insite.AddIns.FeaturesAndParameters.Interfaces;


namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Helper
{
    /// <summary>
    /// ECM Data Reader class to fetch all database and plugin functions invocation.
    /// </summary>
    public class ECMDataReader : IDataReader
    {
        #region Private Members

        /// <summary>
        /// Instance of ECMServices.
        /// </summary>
        private IECMServicesOld mECMServices;

        /// <summary>
        /// Current ECM.
        /// </summary>
        private string mSelectedECM;

        /// <summary>
        /// To hold fnp data.
        /// </summary>
        private IFeaturesAndParametersDataOM mFnpDataOM;

        /// <summary>
        /// Instance of Core(Add-In Factory).
        /// </summary>
        private object mCurrentConfiguration;
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ECMDataReader"/> class.
        /// </summary>
        /// <param name="kernel">Instance of Core.</param>
        public ECMDataReader(object kernel)
        {
        }

        #endregion // Constructor

        #region Public Members

        public IFeaturesAndParametersDataOM FnpDataOM
        {
            set
            {
                this.mFnpDataOM = value;
            }
            get { return mFnpDataOM; }
        }

        /// <summary>
        /// Set connection id.
        /// </summary>
        /// <param name="connID">Connection id.</param>
        public void SetConnectionID(string connID)
        {
            this.mSelectedECM = connID;
        }

        /// <summary>
        /// Get the parameter's name from ParameterEnum and ModuleEnum.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <param name="moduleId">Module ID.</param>
        /// <returns>Parameter name.</returns>
        public string GetParameterName(string parameterId, string moduleId)
        {
            // A name that is not in the ECM parameter list yields 0, so the string is then read as
            // a numeric id; text that is neither a known name nor a number is rethrown as
            // ECMDataReaderException.
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                try
                {
                    iPID = Convert.ToInt32(parameterId);
                }
                catch (Exception ex)
                {
                    string eclMessage = String.Format("An exception occurred while converting string to int32 of parameter '{0}'. The exception message is {1}", parameterId, ex.Message);
                    ECMDataReaderException eclEx = new ECMDataReaderException(eclMessage, ex);
                    throw eclEx;
                }
            }

            // Returns null when no ECM services instance has been set, rather than throwing.
            return null != this.mECMServices ? this.mECMServices.get_ParameterName(iPID, moduleId) : null;
        }

        /// <summary>
        /// Same name-or-number resolution as above, but the name is read through the enum property
        /// API keyed by detect type instead of module id.
        /// </summary>
        public string GetParameterName(string parameterId, int detectType)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                try
                {
                    iPID = Convert.ToInt32(parameterId);
                }
                catch (Exception ex)
                {
                    string eclMessage = String.Format("An exception occurred while converting string to int32 of parameter '{0}'. The exception message is {1}", parameterId, ex.Message);
                    ECMDataReaderException eclEx = new ECMDataReaderException(eclMessage, ex);
                    throw eclEx;
                }
            }

            return null != this.mECMServices ? (string)this.mECMServices.get_ParameterProperty(iPID, (int)EnumPropertyTypeEnum.eCNLProperties_ParameterName, detectType) : null;
        }

        public string GetParameterFullName(int moduleId, string parameterId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                try
                {
                    iPID = Convert.ToInt32(parameterId);
                }
                catch (Exception ex)
                {
                    string eclMessage = String.Format("An exception occurred while converting string to int32 of parameter '{0}'. The exception message is {1}", parameterId, ex.Message);
                    ECMDataReaderException eclEx = new ECMDataReaderException(eclMessage, ex);
                    throw eclEx;
                }
            }

            if (this.mECMServices != null)
            {
                // The result has the form "abbreviation: name"; both parts are read with the same
                // parameter id and module id.
                string parameter = mECMServices.get_ParameterProperty(iPID, (int)ECMPropertyParameterEnum.eCNLParameterProperty_Abbreviation, (int)moduleId) + ": "
                + (string)mECMServices.get_ParameterProperty(iPID, (int)ECMPropertyParameterEnum.eCNLParameterProperty_ParameterName, (int)moduleId);
                return parameter;
            }

            // Null is returned when no ECM services instance is present.
            return null;
        }

        /// <summary>
        /// Get Parameter raw value from parameter's id and module's id.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <param name="moduleId">Module ID.</param> 
        /// <returns>Parameter raw value.</returns>
        public string GetRawValue(string parameterId, string moduleId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                // Unlike GetParameterName, a failed conversion here escapes as a plain
                // FormatException; a null or empty id skips the conversion and returns null below.
                if (!string.IsNullOrEmpty(parameterId))
                {
                    iPID = Convert.ToInt32(parameterId);
                }
            }
            if (!string.IsNullOrEmpty(parameterId))
            {
                return null != this.mECMServices ? this.mECMServices.get_ParameterRawValue(iPID, moduleId) : null;
            }

            return null;
        }

        /// <summary>
        /// Get parameter value from parameter's id and module's id.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <param name="moduleId">Module ID.</param>
        /// <returns>Parameter value.</returns>
        public string GetParameterValue(string parameterId, string moduleId)
        {
            if (string.IsNullOrEmpty(parameterId))
            {
                return null;
            }

            if (mECMServices != null)
            {
                // Only a known parameter name is accepted here; a purely numeric id also resolves
                // to 0 and throws instead of falling back to conversion.
                int iPID = GetIDFromName(parameterId);
                if (iPID == 0)
                {
                    string eclMessage = String.Format("GetParameterValue : The paramter Id -{0} does not exists. Please add the parameter details in 'PResource.xls' and try again.", parameterId);
                    ECMDataReaderException eclEx = new ECMDataReaderException(eclMessage);
                    throw eclEx;
                }

                ParameterValue parameterValue = mECMServices.get_ParameterValue(iPID, moduleId);

                if (parameterValue == null)
                {
                    string eclMessage = String.Format("GetParameterValue - Does not get the value for the parameter id - {0}. Please add the value in edata if needed", parameterId);
                    ECMDataReaderException eclEx = new ECMDataReaderException(eclMessage);
                    throw eclEx;
                }

                // The value is used only when the plugin flags it valid; otherwise null is
                // returned rather than a stale or default value.
                if (((int)parameterValue.PropertiesValid & (int)ValidProperty.ValueValid) != 0)
                {
                    // Enumerated parameters return their enum id as text, not a formatted display
                    // string.
                    if (parameterValue.TypeOfParameter == (int)ParameterValueType.Parameter_Value_Type_Enum)
                    {
                        return parameterValue.EnumID.ToString();
                    }

                    // Non-enum values are reformatted from the raw value with unit; the
                    // ParameterValue passed in is not read by GetDisplayValue.
                    return GetDisplayValue(parameterValue as object, ParameterEnum.MAX_DECIMAL_PRECISION, moduleId, parameterId);
                }
                else
                {
                    return null;
                }
            }

            return null;
        }


        /// <summary>
        /// Get the Token supported status.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <returns>Status true if token is supported else false.</returns>
        public bool IsTokenSupported(int parameterId)
        {
            // The int is turned into text so it can be matched against parameter names; an
            // unmatched value simply falls back to the number itself.
            int iPID = GetIDFromName(parameterId.ToString());
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            int supportedStatus = mECMServices.get_MenuItemState(iPID);
            // Both the menu-state and the parameter-state codes are checked because the plugin may
            // report either kind for the same id.
            if ((int)MenuState.TokenSupportCheckNotRequired == supportedStatus || (int)ParameterState.TokenNotRequired == supportedStatus)
            {
                return true;
            }
            else if ((int)MenuState.TokenSupportCheckRequired == supportedStatus || (int)ParameterState.TokenRequired == supportedStatus)
            {
                return false;
            }
            // Any state not listed above is treated as supported.
            return true;
        }

        /// <summary>
        /// Get the System parameter's value from Parameter id.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <returns>System parameter's value.</returns>
        public string GetSystemParameterValue(int parameterId)
        {
            int iPID = GetIDFromName(parameterId.ToString());
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }
            // The configuration object must implement ISystemParameters; otherwise the next line
            // throws NullReferenceException.
            ISystemParameters systemParam = mCurrentConfiguration as ISystemParameters;
            return systemParam.GetParameterValue(iPID);
        }

        /// <summary>
        /// This should be used while notifies tooltip. Tooltip & columns should display/align with same values.
        /// This will return the string formatted from plugin like 'N/A (下線)'.
        /// </summary>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="moduleId">Module ID</param>
        /// <returns>Description of parameters</returns>
        public string GetDisplayValueForTooltip(string parameterId, string moduleId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            // An id of 0 after conversion, such as the string "0", skips the lookup and returns
            // null.
            if (iPID != 0)
            {
                ParameterValue parameterValue = mECMServices != null ? mECMServices.get_ParameterValue(iPID, moduleId) : null;
                if (null != parameterValue)
                {
                    // The tooltip text comes from the plugin so that it matches what the grid
                    // columns display.
                    return mECMServices.get_ParameterPropertiesInfo((int)PropertyInfoEnum.eCNLMenus_Property_DisplayValueForToolTip, parameterValue, (int)ECMPropertyParameterEnum.eCNLMenuItem_DisplayValueForToolTip).ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Get the Dependant Parameter List.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <param name="moduleId">Module ID.</param>
        /// <returns>List of Dependant Parameters.</returns>
        public List<string> GetDependantParameterList(string parameterId, string moduleId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }
            List<string> listDependantParamId = new List<string>();
            object dependantParams = mECMServices.get_ParameterProperty(iPID, (int)ECMPropertyParameterEnum.eCNLParameterProperty_DependantParamList, moduleId);
            if (dependantParams != null)
            {
                // The plugin's list is ';'-terminated, so "12;34;" splits to "12","34","" and the
                // trailing empty entry is removed below.
                var arrDependantParamId = ((string)dependantParams).Split(';');
                listDependantParamId.AddRange(arrDependantParamId);
            }

            if (listDependantParamId.Count > 0)
            {
                // Drops that trailing element; if the string lacked a final ';', a real id would
                // be lost here.
                listDependantParamId.RemoveAt(listDependantParamId.Count - 1);
            }
            return listDependantParamId;
        }

        /// <summary>
        /// Get the blnValidateMin or blnValidateMax help value from parameter.
        /// </summary>
        /// <param name="limitParameterType">To check the min or max limit value.</param>
        /// <param name="parameterId">Parameter id.</param>
        /// <param name="moduleId">Module id.</param>
        /// <returns></returns>
        public string GetMinMaxLimitDependantParameterInfo(LimitParameterType limitParameterType, string parameterId, string moduleId)
        {
            if (limitParameterType == LimitParameterType.MinimumLimitValue || limitParameterType == LimitParameterType.MaximumLimitValue)
            {
                if (!string.IsNullOrEmpty(parameterId))
                {
                    int iPID = GetIDFromName(parameterId);
                    if (iPID == 0)
                    {
                        iPID = Convert.ToInt32(parameterId);
                    }

                    // The conversion above only checks that the id resolves; the raw string is
                    // passed on and resolved again.
                    return GetrelatedValueFromParameterId(limitParameterType, parameterId, moduleId);
                }
            }
            else
            {
                return null;
            }

            return null;
        }


        /// <summary>
        /// Get the value from parameter id.
        /// </summary>
        /// <param name="limitParameterType">To check the min or max limit value.</param>
        /// <param name="parameterId">Parameter id.</param>
        /// <param name="moduleId">Module id.</param>
        /// <returns></returns>
        private string GetrelatedValueFromParameterId(LimitParameterType limitParameterType, string parameterId, string moduleId)
        {
            int iPID = GetIDFromName(parameterId.ToString());
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            int type = 0;
            if (limitParameterType == LimitParameterType.MinimumLimitValue)
            {
                type = (int)ECMPropertyParameterEnum.eCNLParameterProperty_Min_limit_Value;
            }
            else if (limitParameterType == LimitParameterType.MaximumLimitValue)
            {
                type = (int)ECMPropertyParameterEnum.eCNLParameterProperty_Max_limit_Value;
            }
            else
            {
                return null;
            }

            // The services object must also implement ParameterPropertiesOld, or the cast yields
            // null and get_Property throws.
            ParameterPropertiesOld parameterProperties = mECMServices as ParameterPropertiesOld;
            object parameterValue = parameterProperties.get_Property(iPID, type, mECMServices.get_ECMParameters(iPID, moduleId) as object);
            if (parameterValue != null)
            {
                // return Val + Unit
                return (string)parameterValue;
            }

            return null;
        }

        /// <summary>
        /// Get the formatted display value from property's value with rounding off so that it will be in other than Enumeration Property.
        /// </summary>
        /// <param name="displayValue">Display value for which we need to fetch the raw value.</param>
        /// <param name="decimals">Decimal precision.</param>
        /// <param name="moduleId">Module Id.</param>
        /// <param name="parameterId">Parameter id.</param>
        /// <returns>Formatted display value.</returns>
        private string GetDisplayValue(object displayValue, int decimals, string moduleId, string parameterId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            if (null == mECMServices)
            {
                return null;
            }

            //Parameter values with out enumeration.
            string rawValueWithUnit = mECMServices.get_ParameterProperty(iPID, (int)ECMPropertyParameterEnum.eCNLParameterProperty_RawValueWithUnit, moduleId) as string;
            // The first space-separated token is the number and everything after it is the unit
            // text, kept with its leading space.
            string[] rawParamValue = rawValueWithUnit.Split(' ');
            int valLength = rawParamValue.Length;
            // Counts the digits after the decimal point, e.g. "12.50 kPa" gives 2 and "7 V" gives
            // 0; the decimals argument is not used.
            int decimalIndex = (rawParamValue[0].IndexOf(".") == -1) ? 0 : (rawParamValue[0].Length - (rawParamValue[0].IndexOf(".") + 1));

            // Parsed invariantly, matching the '.' decimal point counted above and the zero
            // branch's invariant formatting.
            double value = Convert.ToDouble(rawValueWithUnit.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
            if (value == 0)
            {
                // Zero is reformatted to keep the plugin's precision, e.g. "0.00 kPa" stays "0.00
                // kPa" rather than becoming "0 kPa".
                return Math.Round(value, decimalIndex).ToString("f" + decimalIndex, System.Globalization.CultureInfo.InvariantCulture) + ((valLength > 1) ? rawValueWithUnit.Substring((rawParamValue[0].Length), (rawValueWithUnit.Length) - (rawParamValue[0].Length)) : string.Empty);
            }
            else
            {
                // Non-zero values use the default double-to-string conversion, so trailing zeros
                // are dropped, e.g. "12.50 kPa" becomes "12.5 kPa".
                return value + ((valLength > 1) ? rawValueWithUnit.Substring((rawParamValue[0].Length), (rawValueWithUnit.Length) - (rawParamValue[0].Length)) : string.Empty);
            }
        }
        #endregion region

        #region Private Methods

        /// <summary>
        /// Get ParameterID by parameterId name.
        /// </summary>
        /// <param name="parameterId">Parameter ID.</param>
        /// <returns>Id of parameter.</returns>
        private int GetIDFromName(string parameterId)
        {
            if (mECMServices != null)
            {
                // Fetches the full parameter list on every call and scans it linearly, so each
                // name lookup costs a full COM round trip.
                object obj = mECMServices.get_ECMParameters(255, ParameterSupportedModuleTypeEnum.SupportedModuleType_AllModuleTypes);
                ECMParameters eNG = obj as ECMParameters;
                ECMParameter[] eParameter = eNG.Parameters;
                for (int iLoop = 0; iLoop < eParameter.Length; iLoop++)
                {
                    // Names are compared with the culture-sensitive, case-sensitive
                    // String.Compare; the first match wins.
                    if (String.Compare(eParameter[iLoop].Name, parameterId) == 0)
                    {
                        return eParameter[iLoop].ID;
                    }
                }
            }
            // 0 means "not found by name" and also no services instance; callers treat it as a
            // signal to parse the string as a number.
            return 0;
        }

        #endregion

        #region Interfaces Implementation
        /// <summary>
        /// Get Raw value from display value.
        /// </summary>
        /// <param name="parameterId">Parameter Id.</param>
        /// <param name="displayValue">Display Value of corresponding raw value.</param>
        /// <param name="moduleId">Module Id.</param>
        /// <returns>Raw value of parameter.</returns>
        public object GetRawValueFromDisplayValue(string parameterId, string displayValue, string moduleId)
        {
            int iPID = GetIDFromName(parameterId);
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            // An empty or null display value returns null without calling the plugin.
            if (!string.IsNullOrEmpty(displayValue))
            {
                return this.mECMServices.get_RawValueFromDisplayValue(displayValue, iPID, ReadTypesEnum.NO_READ_TYPE, moduleId);
            }

            return null;
        }

        #region Application API methods

        /// <summary>
        /// Get localized string for stringId using Application API.
        /// </summary>
        /// <param name="stringId">String ID.</param>
        /// <returns>Localized string.</returns>
        public string GetLocalizedString(int stringId)
        {
            string ret;
            ret = KernelManager.KernelADI.GetLocalizedString(stringId);
            // A missing localization is treated as an error rather than shown as an empty label.
            if (string.IsNullOrEmpty(ret))
            {
                throw new ArgumentNullException(string.Format("expecting given localization id {0} exists", stringId));
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Get Enumeration id for  the parameter enumeration.
        /// Use the formatted enum when the given parameter supports it.
        /// </summary>
        /// <param name="parameterId">Parameter Id.</param>
        /// <param name="detectType">Detect type.</param>
        /// <returns>Enumeration Id.</returns>
        public int GetEnumerationId(int parameterId, int detectType)
        {
            int iPID = GetIDFromName(parameterId.ToString());
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            // The plugin property is converted with Convert.ToInt32, so a null property gives 0.
            int enumId = Convert.ToInt32(mECMServices.get_ParameterProperty(iPID, (int)EnumPropertyTypeEnum.eCNLProperties_ParameterIsEnum, detectType));
            return enumId;
        }

        /// <summary>
        /// Get the ECM id.
        /// </summary>
        /// <returns>ECM Id.</returns>
        public int GetDetectType()
        {
            object obj = this.mECMServices.get_SelectedVehicleModuleID();
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// Get the Decimal Precission based on the precission value from plugin.
        /// </summary>
        /// <param name="parameterId">Parameter Id.</param>
        /// <param name="moduleType">Module Type.</param>
        /// <returns>Precission.</returns>
        public int GetDecimalPrecission(int parameterId, int moduleType)
        {
            int iPID = GetIDFromName(parameterId.ToString());
            if (iPID == 0)
            {
                iPID = Convert.ToInt32(parameterId);
            }

            int precision = 0;
            // Without services the precision defaults to 0 decimals.
            if (this.mECMServices != null)
            {
                object obj = this.mECMServices.get_ParameterProperty(iPID, (int)ECMPropertyParameterEnum.eCNLResourceProperty_Precision, moduleType);
                precision = Convert.ToInt32(obj);
            }

            return precision;
        }
        #endregion
    }
}
