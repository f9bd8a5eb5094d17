using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{
    /// <summary>
    /// This class serves as a wrapper over the parameter related information that is read from the ECM and provides
    /// easy and efficient retrieval capabilities
    /// </summary>
    public class InfoProvider
    {
        #region Fields
        /// <summary>
        /// All parameter data comes from this reader, so two providers built on the same reader see
        /// the same module state.
        /// </summary>
        private readonly IDataReader dataReader;
        /// <summary>
        /// Each provider gets its own cache, so entries added here are never shared with another
        /// provider.
        /// </summary>
        private readonly ParameterCache currentParameterCache;
        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataReader"></param>
        [CLSCompliant(false)]
        public InfoProvider(IDataReader dataReader)
        {
            this.dataReader = dataReader;
            currentParameterCache = new ParameterCache();
        }
        #endregion //Constructor

        #region APIs
        /// <summary>
        /// Passed straight through, so the count follows the reader even when the provider is
        /// reused across modules.
        /// </summary>
        public virtual int ConnectedModulesCount
        {
            get { return this.dataReader.ConnectedModulesCount; }
        }
        /// <summary>
        /// Function to get the parameter value (raw value) from the
        /// parameter id passed.
        /// </summary>
        /// <param name="parameterId">
        /// The parameter id for which the corresponding
        /// TokenValue is required.
        /// </param>
        /// <returns>The TokenValue for the given parameter id passed.</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual TokenValue GetValue(string parameterId)
        {
            // The raw value, display value and unit come from one read of the module.
            return this.dataReader.ReadValue(parameterId);
        }

        /// <summary>
        /// Function to get the limit value from the parameter id passed.
        /// This function internally just calls the POD object to fetch the details.
        /// </summary>
        /// <param name="parameterId">Parameter id</param>
        /// <returns>TokenLimitValue</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual TokenLimitValue GetLimitValue(string parameterId)
        {
            return this.dataReader.ReadLimitValue(parameterId);
        }

        /// <summary>
        /// Not implementable, as QNXCNLCCLAPI is using it for logging purpose.
        /// </summary>
        /// <param name="parameterId">Parameter id</param>
        /// <returns>TokenBlockedState</returns>
        public virtual TokenBlockedState GetBlockedState(string parameterId, bool readFromECM = true, IFnPElement fnpElement = null)
        {
            // Always an empty state, whatever readFromECM or fnpElement is passed, so callers must
            // not rely on it for blocking.
            return new TokenBlockedState();
        }
        
        /// <summary>
        /// Function to get the raw value of the parameter id passed.
        /// </summary>
        /// <param name="parameterId">The parameter for which the raw value
        /// is required.</param>
        /// <returns>The raw value of the parameter id passed.</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual string GetRawValue(string parameterId)
        {
            string value;

            value = this.dataReader.ReadRawValue(parameterId);

            return value == null ? null : value;
        }

        /// <summary>
        /// Function to get the display value of the parameter id passed.
        /// </summary>
        /// <param name="parameterId">The parameter for which the display value
        /// is required.</param>
        /// <returns>The display value of the parameter id passed.</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual string GetDisplayValue(string parameterId)
        {
            object value = null;
            string displayValue = null;
            value = this.dataReader.ReadRawValue(parameterId);
            displayValue = Convert.ToString(this.dataReader.ReadDisplayValue(parameterId));
            // The raw value is checked case-insensitively, but the display value below only
            // matches lower-case "illegal".
            if (Convert.ToString(value).ToLower().Contains("illegal"))
            {
                // Each branch reads the parameter again from the module, so a value that changed
                // since the first read is picked up.
                this.dataReader.ReadParameter(parameterId, true);
                displayValue = Convert.ToString(this.dataReader.ReadDisplayValue(parameterId));
            }
            else if (displayValue.Contains("illegal"))
            {
                this.dataReader.ReadParameter(parameterId, true);
                displayValue = Convert.ToString(this.dataReader.ReadDisplayValue(parameterId));
            }
            else if (string.IsNullOrEmpty(displayValue))
            {
                this.dataReader.ReadParameter(parameterId, true);
                displayValue = Convert.ToString(this.dataReader.ReadDisplayValue(parameterId));
            }
            return displayValue;
        }

        /// <summary>
        /// Passed straight to the reader, so any lookup failure surfaces to the caller.
        /// </summary>
        public virtual string GetFeatureName(string featureId)
        {
            return this.dataReader.ReadFeatureName(featureId);
        }

        public virtual string GetParameterName(string parameterId)
        {
            return this.dataReader.ReadParameterName(parameterId);
        }

        /// <summary>
        /// Function to get boolean value if parameter is read block/not.
        /// </summary>
        /// <param name="parameterId">The parameter</param>
        /// <returns>boolean</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual bool IsParameterReadBlocked(string parameterId)
        {
            // The reader decides read blocking; no cached dependency data is consulted here.
            return this.dataReader.ReadIsReadBlocked(parameterId);
        }

        public virtual bool IsParameterWritable(string parameterId)
        {
            return this.dataReader.ReadIsWritable(parameterId);
            
        }


        /// <summary>
        /// Function to get boolean value if parameter is wrtite set/not.
        /// </summary>
        /// <param name="parameterId">The parameter</param>
        /// <returns>boolean</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual bool IsParameterWriteBlocked(string parameterId)
        {

            // Goes to the reader directly and does not use the write-dependency cache.
            return dataReader.ReadIsWriteBlocked(parameterId);
        }

        /// <summary>
        /// Function to get GTIS Lock status for a feature. This function internally
        /// call's the POD's API to get the information.
        /// </summary>
        /// <param name="parameterId">The parameter</param>
        /// <returns>boolean</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual bool IsGtisLocked(string parameterId)
        {
            return this.dataReader.ReadIsGtisLocked(parameterId);
        }

        /// <summary>
        /// Function to get boolean value if the token is having mentioned usage
        /// </summary>
        /// <param name="parameterId">The parameter</param>
        /// <param name="usage">The Usage</param>
        /// <returns>boolean</returns>
        /// <exception>InvalidOperationException</exception>
        public virtual bool IsTokenHasUsage(string parameterId, UsageType usage)
        {
            return this.dataReader.TokenHasUsage(parameterId, usage);
        }

        /// <summary>
        /// Function to set data source. This Function is not implementable in streaming mode 
        /// as the QNXCNLCCLAPI is using this for setting the data source between file and ECM.
        /// </summary>
        /// <param name="ds">The data source</param>
        public virtual void SetDataSource(DataSource ds)
        {
            this.dataReader.SetDataSource(ds);
        }

        /// <summary>
        /// The API to set the active module id.
        /// </summary>
        /// <param id="moduleId">The module id</param>
        /// <returns>void</returns>
        public virtual void SetActiveModule(int moduleId)
        {
            this.dataReader.SetActiveModule(moduleId);
        }

        /// <summary>
        /// Returned as text so a non-numeric value can still be shown.
        /// </summary>
        public virtual string GetGtisValue(string parameterId)
        {
            return this.dataReader.ReadGtisValue(parameterId);
        }

        public FnPValueType GetParameterValueType(string parameterId)
        {
            return this.dataReader.ReadValueType(parameterId);
        }

        /// <summary>
        /// The API to read the group of parameters which is passed as the instance of the List<string>.
        /// </summary>
        /// <param name="tokenIds">The list of parameters</param>
        public virtual void ReadGroup(List<string> tokenIds, bool readFromECM)
        {
            // The provider adds nothing to a group read, so results come only from the reader.
            this.dataReader.ReadGroup(tokenIds, readFromECM);
        }

        /// <summary>
        /// The API to only read the GTIS of the group of parameters which is 
        /// passed as the instance of the List<string>. This API will not
        /// read the write dependency information or the value of the passed
        /// parameters.
        /// </summary>
        /// <param name="tokenIds">The list of parameters</param>
        public virtual void ReadGroupForGTIS(List<string> tokenIds, bool readFromECM)
        {
            this.dataReader.ReadGroupForGTIS(tokenIds, readFromECM);
        }

        /// <summary>
        /// The API to read the write dependency information of the group of parameters
        /// which is passed as the instance of the List<string>.
        /// </summary>
        /// <param name="tokenIds">The list of parameters</param>
        public virtual void ReadGroupWriteDependencies(List<string> tokenIds, bool readFromECM)
        {
            this.dataReader.ReadGroupWriteDependencies(tokenIds, readFromECM);
        }

        /// <summary>
        /// This API will get a single parameter's up-to-date information from the ECM.
        /// </summary>
        /// <param name="parameterId">The parameter Of intereset</param>
         public virtual void ReadParameter(string parameterId, bool readFromECM)
        {
            // Whether the module or stored data is read depends only on readFromECM.
            this.dataReader.ReadParameter(parameterId, readFromECM);
        }

         /// <summary>
         /// This API gets the enumeration values and the respective double values in a map.
         /// </summary>
         /// <param name="parameterId">Parameter ID of interest</param>
         /// <returns>A dictionary of enumeration value and the corresponding double value associated</returns>
         public virtual Dictionary<string, double> GetEnumerationInfo(string parameterId)
         {
             // Empty for a parameter without an enumeration.
             var enumerationMap = this.dataReader.GetEnumerationValue(parameterId);
             return enumerationMap;
         }
        
         /// <summary>
         /// Desired values are kept by the reader, not by this provider's cache.
         /// </summary>
         public virtual void SetDesiredValue(string parameterId, object desiredValue, FnPValueType valueType)
         {
             this.dataReader.SetDesiredValue(parameterId, desiredValue, valueType);
         }

         public virtual void ClearDesiredValue(string parameterId)
         {
             this.dataReader.ClearDesiredValue(parameterId);
         }

        /// <summary>
        /// EnableParameterDesiredValue
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
         public int GetEnableParameterDesiredValue(string parameterId)
         {
             // The value stays zero only if the read succeeds with zero; a failed conversion
             // throws.
             int value = 0;
             value = Convert.ToInt32(this.dataReader.ReadGtisValue(parameterId));

             // An id starting with 'P' or 'p' is set as a boolean, any other as an integer; an
             // empty id throws IndexOutOfRangeException.
             if (char.ToUpper(parameterId[0]) == 'P')
             {
                 SetDesiredValue(parameterId, value, FnPValueType.Binary);
             }
             else
             {
                 SetDesiredValue(parameterId, value, FnPValueType.Long);
             }
            
             return value;
         }

         /// <summary>
         /// GetFeatureGtisLockState
         /// </summary>
         /// <param name="parameterId"></param>
         /// <returns></returns>
         public bool GetFeatureGtisLockState(string parameterId)
         {
             // The desired value is set only when locked, so an unlocked parameter keeps its
             // existing desired value.
             bool isGTISLocked = this.dataReader.ReadIsGtisLocked(parameterId);
             if (isGTISLocked)
             {
                 SetDesiredValue(parameterId, Convert.ToInt32(this.dataReader.ReadGtisValue(parameterId)), FnPValueType.Long);
             }
             return isGTISLocked;
         }

         /// <summary>
         /// GetDisplayFormat
         /// </summary>
         /// <param name="parameterId"></param>
         /// <returns></returns>
         public string GetDisplayFormat(int parameterId)
         {
             string isDisplayFormat = this.dataReader.GetDisplayFormat(parameterId);
            
             return isDisplayFormat;
         }
        #endregion //APIs

         public bool IsDataReaderForTemplate()
         {
             return dataReader.IsDataReaderForTemplate();
         }

        /// <summary>
        /// The identification of the active module (part numbers, retail and marketing names).
        /// </summary>
        public virtual Dictionary<string, string> SourceSection
        {
            get { return this.dataReader.ReadSourceSection(); }
        }

        /// <summary>
        /// Writes the values to the module; the ids written come back.
        /// </summary>
        public virtual System.Collections.ObjectModel.Collection<string> WriteGroup(int moduleId, Dictionary<string, object> writeData)
        {
            return ((EcmConfiguration.IDataWriter)this.dataReader).WriteGroup(moduleId, writeData);
        }

    }//Class - InfoProvider
}
