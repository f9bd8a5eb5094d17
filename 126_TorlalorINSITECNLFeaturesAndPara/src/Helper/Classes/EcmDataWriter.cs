/*
 * Writes parameter values to a module of an ECM reached through a kernel connection, and defines a
 * sort comparer and another type that implements the same writer interface. EcmDataWriter's
 * constructors run Initilize, which creates the data cache manager, looks up the ECM services for
 * the connection and walks channel, device, data link and modules, storing what it finds in
 * fields. WriteGroup walks that chain again on every call under a lock on the services object,
 * then writes each dictionary entry through the data cache manager and reports the keys that were
 * written. UnInitilize, also reached through Cleanup, drops the stored references so that later
 * writes return an empty collection. FnPComparator only holds a sort attribute and a sort order
 * set by its constructors.
 */
using System;
using ECMSERVICESAPILib;
using COLLECTIONLib;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System.Globalization;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Properties;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{

    /// <summary>
    /// This class is responsible for writing the data to the ECM.
    /// </summary>
    [CLSCompliant(false)]
    public class EcmDataWriter : DisposableObject, EcmConfiguration.IEcmDataWriter
    {
        /// <summary>
        /// Entry point for the ECM connection and also the lock object in WriteGroup; while it is
        /// null or not connected, WriteGroup returns an empty collection without touching anything
        /// else.
        /// </summary>
        private ECMSERVICESAPILib.IECMServicesOld ecmServices = null;
        /// <summary>
        /// Filled by Initilize from the channel's "DataService" and cleared by UnInitilize;
        /// WriteGroup does not read this field or the modules field below.
        /// </summary>
        private ECMSERVICESAPILib.IDataServiceOld dataService = null;
        private ECMSERVICESAPILib.IModules modules = null;
        private string SvnRevision = "$Revision$";
        /// <summary>
        /// Performs the actual value writes in WriteGroup; Initilize creates it with in-memory
        /// storage before any other step, so it is set even when initialization stops early.
        /// </summary>
        private App.Modules2.ModuleLoader dataCacheManager;
        
        /// <summary>
        /// Same as the two-argument constructor with a null connection id, so DAService picks the
        /// services for a null id.
        /// </summary>
        public EcmDataWriter(object kernel)
        {
            Initilize(kernel, null);
        }

        public EcmDataWriter(object kernel, string connectionId)
        {
            Initilize(kernel, connectionId);
        }
        #region IDisposable Overrides

        /// <summary>
        /// Releases the writer by clearing its references through UnInitilize; after this,
        /// ecmServices is null and WriteGroup exits at its first check.
        /// </summary>
        protected override void Cleanup()
        {
            UnInitilize();
        }

        #endregion

        #region Public

        /// <summary>
        /// This function writes the given parameter values to the ECM module with the given index.
        /// </summary>
        /// <param name="moduleId">Index of the module to write to.</param>
        /// <param name="writeData">Dictionary of ParameterId and Value</param>
        /// <returns>Collection of Written ParameterId, When unable to write then empty collection will be returned</returns>
        public Collection<string> WriteGroup(int moduleId, Dictionary<string, object> writeData)
        {
            // Holds only the keys whose set call returned normally, in dictionary enumeration
            // order; it is returned empty from every early exit.
            Collection<string> parameterIds = new Collection<string>();
            LogMessage(Resources.EcmDataWriterWriteGroupEnter, MessageType.EnteringMethod, "WriteGroup");
            if (null == ecmServices || !ecmServices.Connected)
            {
                //Do nothing when Kernal is not connected.
                Log("ECM Services API Is UnInitilized", MessageType.Info);
                LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                return parameterIds;
            }

            // Serializes writes from all callers that share the same services object, because each
            // call changes the active data link and rebuilds the module list.
            lock (ecmServices)
            {
                #region Get Channels

                Channels channels = ecmServices.Channels();
                if (null == channels)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                Channel channel = null;
                // Takes the first channel whenever there is at least one, whereas Initilize only
                // takes a channel when there is exactly one.
                if (1 <= channels.Count)
                {
                    channel = (Channel)channels[0];
                }
                if (null == channel || !channel.Connected)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                #endregion

                #region Get Device

                Devices devices = channel.Devices();
                if (null == devices || !(1 <= devices.Count))
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                // Fetches the device at index 1 after only confirming that the count is at least
                // one; a null result is treated like a disconnected device.
                Device device = (Device)devices.GetByIndex(1);
                if (null == device || false == device.Connected)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                #endregion

                #region Set Active Datalink

                IDataLinkManager dataLinkManager = device.DataLinkMgr();
                if (null == dataLinkManager)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }
                DataLinks dataLinks = dataLinkManager.DataLinks();
                if (null == dataLinks)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }
                // The data link at index 0 is made active on every call before modules are
                // created; without one, nothing is written.
                DataLink selectedDataLink = (DataLink)dataLinks.GetByIndex(0);

                if (selectedDataLink == null)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                dataLinkManager.ActiveDataLink = selectedDataLink;

                #endregion

                #region Create Module

                ModuleFactory moduleFactory = device.ModuleFactory();
                if (null == moduleFactory)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod,
                               "WriteGroup");
                    return parameterIds;
                }

                // The module list is rebuilt for each call instead of reusing the list stored by
                // Initilize, so every write sees modules created from the data link selected just
                // above.
                Modules modules = moduleFactory.CreateAllModules();
                if (null == modules || !(1 <= modules.Count))
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                // moduleId is passed straight to GetByIndex; the count check above only proves
                // that at least one module exists, and a null result ends the call with an empty
                // collection.
                ECMSERVICESAPILib.Module serviceApiModule = (ECMSERVICESAPILib.Module)modules.GetByIndex(moduleId);
                if (null == serviceApiModule)
                {
                    LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                    return parameterIds;
                }

                #endregion

                #region Set FnPData
                // Entries are written one at a time; an exception on any entry ends the loop and
                // propagates, so entries before it stay written but the collection of written keys
                // never reaches the caller.
                foreach (KeyValuePair<string, object> dataItem in writeData)
                {
                    ECMSERVICESAPILib.ParameterDefinition parameter = (ECMSERVICESAPILib.ParameterDefinition)serviceApiModule.ParameterDefinitions()[dataItem.Key];
                    // An unknown parameter is logged and skipped without stopping the remaining
                    // entries.
                    if (null == parameter)
                    {
                        string message = string.Format(
                            CultureInfo.CurrentCulture,
                            Resources.EcmDataOutErrorParamNotFound,
                            dataItem.Key);
                        Log(message, MessageType.Error);
                        continue;
                    }
                    object value = dataItem.Value;
                    // The enum-to-raw conversion runs before the try, so an exception from it
                    // propagates without the per-parameter failure log.
                    string testGVString = CheckGVResolution(parameter, Convert.ToString(value, CultureInfo.CurrentCulture));
                    try
                    {
                        // A null value makes Convert.ToString above return an empty string, but it
                        // throws NullReferenceException here, which the last catch logs and
                        // rethrows.
                        string valueText = value.ToString();
                        // String parameters are written from the original text, so the enum
                        // conversion only affects numeric parameters.
                        if (parameter.ParameterType == ECMSERVICESAPILib.ParameterTypesEnum.PARAMETER_TYPE_STRING)
                        {
                            dataCacheManager.SetValueAsString(serviceApiModule, parameter, valueText);
                        }
                        else
                        {
                            // Parses the converted text with the current culture, the same culture
                            // CheckGVResolution's ToString uses, so decimal separators match; text
                            // that is not a number throws FormatException, which the general catch
                            // handles.
                            dataCacheManager.SetValue(serviceApiModule, parameter, System.Convert.ToDouble(testGVString, CultureInfo.CurrentCulture));
                        }
                        string message = string.Format(CultureInfo.CurrentCulture, "Write Success Param: {0}, Value: {1}", dataItem.Key, Convert.ToString(value, CultureInfo.CurrentCulture));
                        Log(message, MessageType.Info);
                        // The key is recorded only after the set call and the success log both
                        // return.
                        parameterIds.Add(dataItem.Key);
                    }
                    #region catch
                    catch (DALException exp)
                    {
                        // All three handlers log the same failure message for the key and rethrow
                        // with throw, which keeps the original stack; the specific types must come
                        // before Exception or the code would not compile.
                        string message = string.Format(CultureInfo.CurrentCulture, Resources.FPDataWriteFailure, dataItem.Key);
                        LogException(exp, message, MessageType.Error);
                        
                        throw;
                    }
                    catch (ArgumentException exp)
                    {
                        string message = string.Format(CultureInfo.CurrentCulture, Resources.FPDataWriteFailure, dataItem.Key);
                        LogException(exp, message, MessageType.Error);
                        
                        throw;
                    }
                    catch (Exception exp)
                    {
                        string message = string.Format(CultureInfo.CurrentCulture, Resources.FPDataWriteFailure, dataItem.Key);
                        LogException(exp, message, MessageType.Error);
                        
                        throw;
                    }
                    #endregion
                }
                #endregion

                LogMessage(Resources.EcmDataWriterWriteGroupExit, MessageType.ExitingMethod, "WriteGroup");
                return parameterIds;

            }
        }

        /// <summary>
        /// Only sets the references to null without calling anything on them; it can run more than
        /// once, because it only assigns fields.
        /// </summary>
        public void UnInitilize()
        {
            LogMessage(Resources.EcmDataWriterUnInitilizeEnter, MessageType.EnteringMethod, "UnInitilize");

            ecmServices = null;
            dataService = null;
            modules = null;
            dataCacheManager = null; 
            
            LogMessage(Resources.EcmDataWriterUnInitilizeExit, MessageType.ExitingMethod, "UnInitilize");
        }

        #endregion

        #region Private

        /// <summary>
        /// This function checks the enum string values against the GV resolution and returns corresponding string bit value from GV resolution
        /// </summary>
        /// <param name="parameter">The Parameter definition.</param>
        /// <param name="value">The Parameter value.</param>
        /// 
        private string CheckGVResolution(ECMSERVICESAPILib.IParameterDefinitionOld parameter, string value)
        {
            // The input text is returned unchanged unless the parameter has more than one
            // enumerated value, a positive resolution and zero offset.
            string gvValue = value;
            if ((parameter.EnumeratedValues.Count > 1) && (parameter.Resolution > 0) && (parameter.Offset == 0))
            {
                IEnumeratedValues enumValues = parameter.EnumeratedValues;
                // Only a value that matches one of the enumeration's entries is converted; other
                // text, including numbers already in raw form, passes through.
                if (enumValues.HasValue(value))
                {
                    IEnumeratedValue iEnumValue = enumValues[value];
                    // The enum's value is divided by the resolution, made absolute and halved; for
                    // example an enum value of 8 with resolution 2 gives 8 / 2 = 4, then 4 / 2 =
                    // 2, returned as "2".
                    gvValue = (Math.Abs(iEnumValue.Value / parameter.Resolution) / 2).ToString();
                }
            }
            return gvValue;
        }

        #region IpgWriteScenarios

        /// <summary>
        /// Each step depends on the one before it, so the first null or disconnected object ends
        /// initialization with only the earlier fields set; no exception is raised for a missing
        /// link.
        /// </summary>
        private void Initilize(object kernel, string connectionId)
        {
            // Locks the writer itself, not ecmServices as WriteGroup does, because ecmServices is
            // not assigned yet when this lock is taken.
            lock (this)
            {
                LogMessage(Resources.EcmDataWriterInitilizeEnter, MessageType.EnteringMethod, "Initilize");
                dataCacheManager = new App.Modules2.ModuleLoader(kernel, Torlalor.INSITE.Kernel.DataServices.DataCacheManager.DataStorage.MEMORY);
                // A null result leaves only dataCacheManager set, and every later WriteGroup call
                // then returns an empty collection.
                ecmServices = DAService.GetEcmServices(kernel, connectionId);
                if (ecmServices == null)
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                ECMSERVICESAPILib.Channels channels = ecmServices.Channels();
                ECMSERVICESAPILib.Channel channel = null;
                // A channel is picked only when there is exactly one; zero or several leave
                // channel null.
                if (channels != null && channels.Count == 1)
                {
                    channel = (Channel)channels[0];
                }
                if (channel == null || !channel.Connected)
                {
                    // A connection is requested whenever no connected channel was found, including
                    // when channel is null, before the null case is rejected just below.
                    DAService.OpenConnectOnChannel(kernel, ecmServices);
                }
                if (channel == null)
                {
                    Log(Resources.PPDataReaderECMChannelNotFound, MessageType.Error);
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return ;
                }

                Devices devices = channel.Devices();
                if (devices == null || !(1 <= devices.Count))
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                Device device = (Device)devices.GetByIndex(1);
                if (device == null || !device.Connected)
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                IDataLinkManager dataLinkManager = device.DataLinkMgr();
                if (dataLinkManager == null)
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                DataLinks dataLinks = dataLinkManager.DataLinks();
                if (dataLinks == null)
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                // Unlike WriteGroup, a missing data link is not fatal here; initialization
                // continues with whatever link is already active.
                DataLink selectedDataLink = (DataLink)dataLinks.GetByIndex(0);
                if (selectedDataLink != null)
                {
                    dataLinkManager.ActiveDataLink = selectedDataLink;
                }

                dataService = (ECMSERVICESAPILib.IDataServiceOld)channel.GetService("DataService");
                if (dataService == null)
                {
                    Log(Resources.PPDataReaderECMDataServiceNotFound, MessageType.Error);
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                ModuleFactory moduleFactory = device.ModuleFactory();
                if (moduleFactory == null)
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }
                // Stored in the field and checked for at least one entry; later writes build their
                // own module list instead.
                modules = moduleFactory.CreateAllModules();
                if (modules == null || !(1 <= modules.Count))
                {
                    LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
                    return;
                }

                LogMessage(Resources.EcmDataWriterInitilizeExit, MessageType.ExitingMethod, "Initilize");
            }
        }

        #endregion


        #endregion
    }


    /// <summary>
    /// This defines the comparator used to sort and order the input parameters in ascending, descending 
    /// and normal order 
    /// </summary>
    public class FnPComparator<T> : IComparer<T>
    {
        #region constants
        /// <summary>
        /// Defaults used when the one-argument constructor is called: serial number ascending.
        /// </summary>
        private SortBy enSortBy = SortBy.FnPSerialNumber;
        private SortOrder enSortOrder = SortOrder.Ascending;

        #endregion
       
        #region Constr/Destr
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sortBy">Attribute on which comparison are done</param>
        /// <param name="sortOrder">Sort order</param>
        public FnPComparator(SortBy sortBy, SortOrder sortOrder)
        {
            enSortBy = sortBy;
            enSortOrder = sortOrder;
        }

        /// <summary>
        /// Constructor for the default ascending ordered sort
        /// 
        /// </summary>
        /// <param name="sortBy">Attribute on which comparison are done</param>
        public FnPComparator(SortBy sortBy)
        {
            // Sets only the attribute, so the order stays Ascending from the field initializer.
            this.enSortBy = sortBy;
        }

        #endregion

        #region IComparer<T> Members

        /// <summary>
        /// This method compares given objects 
        /// </summary>
        public int Compare(T x, T y)
        {
            // Stays 0 and is returned as is when the order is neither Ascending nor Descending.
            int intRetVal = 0;

            ////Evaluation IRetVal based on the comparison attribute and comaprison order
            // Ascending order
            if (SortOrder.Ascending == this.enSortOrder)
            {
                #region Ascending order
                switch (enSortBy)
                {
                    // Comparison based on Parameter Name
                    case SortBy.ParameterName:
                        break;

                    // Comparison based on F&P Serial Number
                    case SortBy.FnPSerialNumber:
                        break;

                    // Comparison based on F&P Part Number
                    case SortBy.FnPPartNumber:

                        break;

                    // Comparison based on Supply Number
                    case SortBy.SupplyNumber:

                        break;

                    case SortBy.ETRSection:

                        break;     
                    // Comparison based on Produced Date
                    case SortBy.ProducedDate:
                        break;
                    // Logical source module
                    case SortBy.LogicalSourceModule:
                        break;
                    // Returned Error Message
                    case SortBy.ReturnedErrorMessage:
                        break;
                    // Customer Coding Available
                    case SortBy.IsCustomerCoding:
                        break;

                    default:
                        intRetVal = 0;
                        break;
                }
                #endregion
            }
            // Descending Order
            else if (SortOrder.Descending == this.enSortOrder)
            {
                #region Descending order
                switch (enSortBy)
                {
                    // Comparison based on Parameter Name
                    case SortBy.ParameterName:

                        break;

                    // Comparison based on F&P Serial Number
                    case SortBy.FnPSerialNumber:

                        break;

                    // Comparison based on F&P Part Number
                    case SortBy.FnPPartNumber:

                        break;

                    // Comparison based on Supply Number
                    case SortBy.SupplyNumber:

                        break;

                    case SortBy.ETRSection:

                        break;

                    // Comparison based on Produced Date
                    case SortBy.ProducedDate:
                        break;
                    // Logical source module
                    case SortBy.LogicalSourceModule:
                        break;
                    // Returned Error Message
                    case SortBy.ReturnedErrorMessage:
                        break;
                    // Customer Coding Available
                    case SortBy.IsCustomerCoding:
                        break;

                    default:
                        intRetVal = 0;
                        break;
                }
                #endregion
            }
        

            return intRetVal;
        }

        #endregion

        #region Privates

        /// <summary>
        /// This function compare the numerics
        /// </summary>
        /// <param name="nX">First int value</param>
        /// <param name="nY">Second int value</param>
        /// <returns>0 when equel, 1 when greate and -1 when less</returns>
        private int ComapreNumber(int nX, int nY)
        {

            // Uses comparisons rather than nX - nY, so extreme values cannot overflow; for nX =
            // int.MinValue and nY = 1 it returns -1, whereas subtraction would wrap to
            // int.MaxValue.
            if (nX == nY)
            {
                return 0;
            }
            if (nX > nY)
            {
                return 1;
            }
            else
            {
                return -1;
            }

        }
        #endregion
    }
}
namespace EcmWriterAdapters
{
    internal class EcmWriterAdapter : EcmConfiguration.IEcmDataWriter
    {
        private object Kernel;
        private object dataService;
        private object ecmServices;
        private object emptyConnectionPowerValueList;
        private bool initialized;
        private int intFlashOperationRetryRemainingCount;
        private object logPreBuildInfoColl;
        private object modulesColl;
        private int numCoupon;

        public bool GetIsOpen()
        {
            return default(bool);
        }

        public void SetIsOpen(bool value)
        {
        }

        public void SetStatusText(string message)
        {
        }

        /// <summary>
        /// Like EcmDataWriter, construction goes straight into Initilize with the kernel and
        /// connection id.
        /// </summary>
        public EcmWriterAdapter(object kernel, string connectionId)
        {
            Initilize(kernel, connectionId);
        }

        private void Initilize(object kernel, string connectionId)
        {
        }

        public void UnInitilize()
        {
        }

        public Collection<string> WriteGroup(int moduleId, Dictionary<string, object> writeData)
        {
            return default(Collection<string>);
        }

        public void Flush()
        {
        }

        private void _setStaticCurves()
        {
        }

        private void StopTimer()
        {
        }

        private void LogModulesInformation(string message)
        {
        }

        private void SetModuleValue(int index, object value)
        {
        }

        private string GetFormattedPwrValue(Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterDefinition iParamDef, string pValue)
        {
            return default(string);
        }
    }
}
