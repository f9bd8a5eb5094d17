using System;
using System.Collections.Generic;
using System.Diagnostics;
using COLLECTIONLib;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Represents the IParameter value instances obtained from the ECU.
    /// </summary>
    [ComVisible(true)]
    [Guid("E4E23B57-AAFF-4E8D-BC18-F564B149B840")]
    public interface IDataService
    {
        /// <summary>
        /// ID of object
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Determines whether the specified reader can be read in the current connection state
        /// </summary>
        /// <param name="parameterId">ID of the reader</param>
        /// <returns></returns>
        bool IsReadBlocked(int parameterId);

        ///<summary>
        /// Determines whether the specified writer can be read in the current connection state
        /// </summary>
        /// <param name="parameterId"> ID of the writer</param>
        /// <returns></returns>
        bool IsWriteBlocked(int parameterId);

        ///<summary>
        /// Determines whether the  specified parameter in current state is writable
		/// It is a static( non live ) method which only check the write blocking criteria of the parameter
		/// For e.g in running state engine speed is not writable hence this mehod wil return False. 
        ///</summary>
        ///<param name="parameterId"> ID of the parameter to check</param> 
        ///<returns></returns>
        bool IsWritable(int parameterId);

        /// <summary>
        /// Create instance of parameter values by submitting an on-wire read request to ECU and 
        /// reading the actual values on wire .
        /// </summary>
        /// <param name="parameterId">ID of parameter for reading</param>
        /// <returns>Object derived from the IParameter interface. Acutal type depends on the parameter passed-in.</returns>
        IParameter ReadParameter(int parameterId, bool forceRead = true);

        /// <summary>
        /// Create instance of array values by submitting an on-wire read request to ECU and 
        /// reading the actual values on wire .
        /// </summary>
        /// <param name="arrayId">ID of array for reading</param>
        /// <param name="forceRead">Indicates the read request to be on-wire or from cache</param>
        /// <returns> IArray interface</returns>
        IArray ReadArray(int arrayId, bool forceRead = true);

        /// <summary>
        /// Create instance of array values by submitting an on-wire read request to ECU and 
        /// reading the actual values on wire .
        /// </summary>
        /// <param name="arrayIds">ID of arrays for reading</param>
        /// <param name="forceRead">Indicates the read request to be on-wire or from cache</param>
        /// <returns>list of IArray values for the specified array IDs</returns>
        IList<IArray> ReadArrays(IList<int> arrayIds, bool forceRead = true);

        /// <summary>
        /// Read parameters in groupForRead from the ECU and return the actual values on wire .
        /// </summary>
        /// <param name="groupForRead">Group of readers for reading</param>
        /// <param name="forceRead">Indicates the read request to be on-wire or from ECU parameter cache</param>
        /// <param name="checkDependency">Indicates whether check dependency for writable </param>
        /// <returns>group of values</returns>
        IGroup ReadGroup(IParameterGroup groupForRead, bool forceRead = true, bool checkDependency = true);

        /// <summary>
        /// Cancel loop for group read
        /// </summary>
        void CancelGroupRead();

        /// <summary>
        // Writes the specified value to ECU memory (RAM or NVM) for the specified writer. This function
        /// execute a post write read (PWR) after every write.
        /// </summary>
        /// <typeparam name="T">Parameter value type</typeparam>
        /// <param name="parameterId">Writer ID</param>
        /// <param name="paramValue">Writer value which has to write to the ECU</param>
        /// <param name="valueIsRaw">specifies whether the value passed in is a display value or a raw value</param>
        /// <param name="saveChanges">Indicate whether the changes should be written to NVRAM from ECU RAM.
        /// Setting true will also make the parameter as power interrupt reset value</param>
        /// <param name="conversionNeeded"></param>
        /// <param name="checkDependency">Indicates whether check dependency for writable </param>
        void WriteParameter<T>(int parameterId, T paramValue, bool valueIsRaw, bool saveChanges, bool conversionNeeded = true, bool checkDependency = true);

        /// <summary>
        /// Writes the specified value to ECU memory (RAM or NVM) for the specified writer. This function
        /// execute a post write read (PWR) after every write.
        /// </summary>
        /// <param name="parameterId">ID of writer</param>
        /// <param name="paramValue">Writer value which has to write to the ECU</param>
        /// <param name="valueIsRaw">
        /// If the value is false then it represents the display value
        /// If the value is true then it represents the raw value
        /// Note:This applies to only enumeration. If the parameter is not a enumrations then this value will be ignored.
        /// </param>
        /// <param name="saveChanges">Indicate whether the changes should be written to NVRAM from
        /// ECU RAM. Setting true will also make the parameter as power interrupt reset value</param>
        void WriteParameter(int parameterId, object paramValue, bool valueIsRaw, bool saveChanges);

        /// <summary>
        /// Write parameters listed in groupForWrite with values supplied
        /// </summary>
        /// <param name="groupForWrite">instance of parameters (IParameter derieved), which has to be written</param>
        /// <param name="valuesAreRaw">Specifies whether the values supplied are raw or display</param>
        /// <param name="saveChanges">Indicates whether the changes should be written to NVRAM from
        /// ECU RAM. Setting true will also make the parameter as power interrupt reset value</param>
        /// <returns>List of parameters that writes to ECU.</returns>
        IGroup WriteGroup(IParameterValueGroup groupForWrite, bool valuesAreRaw, bool saveChanges);

        /// <summary>
        /// Invokes an operation defined in ECM metadata that should on-wire.
        /// </summary>
        /// <param name="operationId">ID of the operation</param>
        /// <param name="inputArgs">Inputs to be suplied for the oepration</param>
        /// <param name="outParams">Response from ECU for the specified operation</param>
        /// <returns>
        /// Returns response code with the combination of positive response mask and response return code.
        /// </returns>
        int ExecuteOperation(int operationId, IParameterValueGroup inputArgs, out IGroup outParams);

        /// <summary>
        /// Cache the desired value provided for the specified writer.
        /// </summary>
        /// <typeparam name="T">Parameter value type</typeparam>
        /// <param name="parameterId">ID of writer</param>
        /// <param name="desiredValue">Desired value associated with the writer</param>
        /// <param name="valueIsRaw">Should the <paramref name="desiredValue"/> be cached as raw value?</param>
        void SetDesiredValue<T>(int parameterId, T desiredValue, bool valueIsRaw = false);

        /// <summary>
        /// Get the corresponding raw value for the specified enumeration writer.
        /// </summary>
        /// <typeparam name="T">Parameter value type</typeparam>
        /// <param name="parameterId">Enum Id</param>
        /// <param name="displayValue">Display value</param>
        /// <returns>Raw value corrsponding to the writer and display value</returns>
        T GetRawValueForEnum<T>(int parameterId, string displayValue);

        /// <summary>
        /// Clear the cached desired value for the specified writer.
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        void ClearDesiredValue(int parameterId);

        /// <summary>
        /// Retreive the desired value for the specified writer.
        /// </summary>
        /// <typeparam name="T">Parameter Typr</typeparam>
        /// <param name="parameterId">ID of writer</param>
        /// <param name="rawValue">Should the desire value retrieved be in raw format?</param>
        /// <returns>Desired value of the writer</returns>
        T GetDesiredValue<T>(int parameterId, bool rawValue = false);

        /// <summary>
        /// Evaluates the dependency for the specified writer.
        /// </summary>
        /// <param name="parameterId">ID of the writer</param>
        /// <returns>
        /// List of value-based dependency definitions when they are blocking the specified writer
        /// </returns>
        /// <remarks>
        /// According to the list of dependency definitions returned by this API, the specified
        /// writer can be written for which all the following conditions are met:
        /// 1. Dependency definition is for the current selected Operating Mode
        /// 2. Master Switch value on wire satisfies the dependency defintion
        /// 3. Dependent Switch value on wire satisfies the dependency defintion
        /// 4. Dependency blocking mode is enabled for the specified writer
        /// </remarks>
        IList<IDependencyDefinition> CheckDependencies(int parameterId);

        /// <summary>
        /// Notifies whenever a Read Group is executed and the status of the Read.
        /// </summary>
        event Action<int> GroupReadProgressStatus;

        /// <summary>
        /// Writes the specified value to ECU memory (RAM or NVM) for the specified Array. This function
        /// execute a post write read (PWR) after every write.
        /// </summary>
        /// <typeparam name="T">Parameter value type</typeparam>
        /// <param name="arrayId">Array ID</param>
        /// <param name="arrayValue">List of Array value which has to write to the ECU</param>
        /// <param name="valueIsRaw">specifies whether the value passed in is a display value or a raw value</param>
        /// <param name="saveChanges">Indicate whether the changes should be written to NVRAM from ECU RAM.
        /// Setting true will also make the parameter as power interrupt reset value</param>
        void WriteArray<T>(int arrayId, T arrayValueList, bool valueIsRaw, bool saveChanges);

        /// <summary>
        /// Writes the specified value to ECU memory (RAM or NVM) for the specified Array. This function
        /// execute a post write read (PWR) after every write.
        /// </summary>
        /// <param name="arrayId">ID of writer</param>
        /// <param name="arrayValue">List of Array value which has to write to the ECU</param>
        /// <param name="valueIsRaw">
        /// If the value is false then it represents the display value
        /// If the value is true then it represents the raw value
        /// Note:This applies to only enumeration. If the parameter is not a enumrations then this value will be ignored.
        /// </param>
        /// <param name="saveChanges">Indicate whether the changes should be written to NVRAM from
        /// ECU RAM. Setting true will also make the parameter as power interrupt reset value</param>
        void WriteArray(int arrayId, object arrayValueList, bool valueIsRaw, bool saveChanges);

        /// <summary>
        /// To verify if the TIS for the given TIS ID is supported.
        /// </summary>
        /// <param name="tisID">TIS ID.</param>
        /// <returns>True - TIS is supported, False - TIS is not supported </returns>
        bool IsTISSupported(int tisID);

        /// <summary>
        /// To verify if the TIS for the given TIS ID is enabled for the given Connection and ECU ID.
        /// </summary>
        /// <param name="tisID">TIS ID.</param>
        /// <param name="connectionId">connection ID.</param>
        /// <param name="ecuId">ECU ID.</param>
        /// <returns>True - TIS is Enabled, False - TIS is not Enabled</returns>
        bool IsTISEnabled(int tisID, int connectionId, int ecuId);
        /// <summary>
        /// Reports whether SetDesiredValue has cached a value for this writer that
        /// ClearDesiredValue has not yet removed.
        /// </summary>
        bool HasDesiredValue(int parameterId);
        /// <summary>
        /// Returns an int error code derived from the caught exception and the parameter involved;
        /// callers compare it with the codes in ECMServicesErrorCodes.
        /// </summary>
        int GetPCLErrorCode(Exception ex, object parameter);
        /// <summary>
        /// Reads a two-dimensional parameter as an ITable. As with ReadParameter and ReadArray,
        /// forceRead defaults to true, so the read goes on-wire unless the caller passes false to
        /// use the cache.
        /// </summary>
        ITable Read2DParameter(int parameterId, bool forceRead = true);
    }
}
