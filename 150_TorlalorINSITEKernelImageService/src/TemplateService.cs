/*
 * Moves the parameter values of an XML template into the ECU through the data service, and reports
 * transfer progress to subscribers. TransferTemplateToECU asks ExtractParameters for the values to
 * write and for the parameters left out. It then passes the values to the data service's
 * SaveGroup, stopping at the first result other than Success. CollectDataFromReaderInstance checks
 * the template's format attribute, calls ReadTemplateData, then removes unwritable and null-valued
 * entries from what will be saved. GetUnwrittenParameters splits a group's parameters into those
 * present in the template and those absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServices;
using MessageLogger = Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45
{
    /// <summary>
    /// This represents the TemplateService class
    /// </summary>
    internal partial class TemplateService
    {
        /// <summary>
        /// This represents the TemplateService connection
        /// </summary>
        private IConnection _connection;
        /// <summary>
        /// Stores the data service
        /// </summary>
        private IDataService _dataService;
        /// <summary>
        /// Stores the system data service
        /// </summary>
        private ISystemDataService _sysDataService;
        /// <summary>
        /// Stores the ECU id
        /// </summary>
        private int _ecuId;

        /// <summary>
        /// Stores the template transfer status handlers
        /// </summary>
        private EventHandler<TemplateTransferEventArgs> _templateTransferStatus;
        /// <summary>
        /// Subscribers are combined into, and removed from, the one delegate in
        /// _templateTransferStatus, which StatusHandleMethod invokes; removing the last handler
        /// leaves it null, so no event is raised.
        /// </summary>
        public event System.EventHandler<TemplateTransferEventArgs> TemplateTransferStatus
        {
            add
            {
                this._templateTransferStatus = (EventHandler<TemplateTransferEventArgs>) System.Delegate.Combine((System.Delegate) this._templateTransferStatus, (System.Delegate) value);
            }
            remove
            {
                this._templateTransferStatus = (EventHandler<TemplateTransferEventArgs>) System.Delegate.Remove((System.Delegate) this._templateTransferStatus, (System.Delegate) value);
            }
        }

        /// <summary>
        /// Stores the metadata services
        /// </summary>
        protected IMetadataServices _metadataServices;

        /// <summary>
        /// Constructor for TemplateService
        /// </summary>
        public TemplateService(IConnection connection, IDataService dataService, ISystemDataService sysDataService, IMetadataServices metadataServices)
        {
            _connection = connection;
            _dataService = dataService;
            _sysDataService = sysDataService;
            _metadataServices = metadataServices;
        }

        /// <summary>
        /// Gets and sets the 'ECUId'
        /// </summary>
        public int ECUId
        {
            get { return _ecuId; }
            set { _ecuId = value; }
        }

        /// <summary>
        /// This method transfers a template file to the ECM
        /// </summary>
        public TemplateTransferResult TransferTemplateToECU(string templateFilePath, PasswordsStruct Passwords, out IParameterGroup unwrittenParameterIds)
        {
            TemplateTransferResult returnValue;

            unwrittenParameterIds = null;
            IParameterValueGroup templateValueGroup;
            // ExtractParameters may replace templateFilePath, since it is passed by ref, and fills
            // both the values to save and the parameters absent from the template. Any result
            // other than Success returns at once, and nothing is saved.
            returnValue = ExtractParameters(ref templateFilePath, Passwords, out templateValueGroup, out unwrittenParameterIds);

            if (returnValue != TemplateTransferResult.Success)
            {
                return returnValue;
            }

            // The result of SaveGroup becomes the method's result, so Success here means that both
            // extraction and saving succeeded.
            returnValue = _dataService.SaveGroup(templateValueGroup);
            if (returnValue != TemplateTransferResult.Success)
            {
                return returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the parameters of templateGroup that have no value in templateValueGroup, and
        /// sets writtenParameters to the values whose ID matches a parameter of templateGroup. Each
        /// output is null when templateGroup or its Parameters array is null, or when its set is
        /// empty, so callers must read null as none. Matching compares IDs only, using nested loops
        /// over both collections.
        /// </summary>
        private IParameterGroup GetUnwrittenParameters(IGroup templateGroup, IParameterValueGroup templateValueGroup, out IParameterValueGroup writtenParameters)
        {
            IParameterGroup unWrittenParameterIdGroup = null;
            writtenParameters = null;

            if (templateGroup != null)
            {
                IParameter[] parameters = templateGroup.Parameters;

                if (parameters != null)
                {
                    MessageLogger.MessageLog.Write("Checking for writable parameters ...", MessageLogger.MessageType.Verbose);

                    IParameterValueGroup tempWritableParameters = new ParameterValueGroup();
                    // A value is added once, at its first matching parameter, because the inner
                    // loop breaks on the first ID match; values with no matching parameter are
                    // left out. Example: parameters with IDs 1 and 2 and template values with IDs
                    // 2 and 3 give written {2} and unwritten {1}.
                    foreach (IParameterValue parameterValue in templateValueGroup.GetAll<IParameterValue>())
                    {
                        foreach (IParameter parameter in parameters)
                        {
                            if (parameter.ID == parameterValue.ID)
                            {
                                tempWritableParameters.Add(parameterValue);
                                break;
                            }
                        }
                    }

                    if (tempWritableParameters.Count > 0)
                    {
                        writtenParameters = tempWritableParameters;
                    }
                    else
                    {
                        MessageLogger.MessageLog.Write("No writable parameters identified in template file.", MessageLogger.MessageType.Verbose);
                    }

                    // create a list of the group's parameters that are not contained in the template file
                    MessageLogger.MessageLog.Write("Checking for unwritten parameters ...", MessageLogger.MessageType.Verbose);

                    IParameterGroup tempValueIds = new ParameterGroup();
                    foreach (IParameter parameter in parameters)
                    {
                        bool found = false;
                        foreach (IParameterValue parameterValue in templateValueGroup.GetAll<IParameterValue>())
                        {
                            if (parameter.ID == parameterValue.ID)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (false == found)
                        {
                            tempValueIds.Add(parameter);
                        }
                    }

                    if (tempValueIds.Count > 0)
                    {
                        unWrittenParameterIdGroup = tempValueIds;
                    }
                    else
                    {
                        MessageLogger.MessageLog.Write("No unwritten parameters identified in template file.", MessageLogger.MessageType.Verbose);
                    }
                }
            }

            return unWrittenParameterIdGroup;
        }

        /// <summary>
        /// This method collects the template file parameter data for parameters 
        /// previously gathered from a parameter list.
        /// </summary>
        private TemplateTransferResult CollectDataFromReaderInstance(ref XmlTextReader xmlReader, PasswordsStruct Passwords, out IParameterValueGroup Written, out IParameterGroup Unwritten)
        {
            // writableParameters starts as an empty group, so when ReadTemplateData fails or
            // returns no values, Written is empty rather than null.
            IParameterValueGroup templateValueGroup = null;
            IParameterValueGroup writableParameters = new ParameterValueGroup();
            IParameterGroup unwritableParameters = new ParameterGroup();

            try
            {
                // MoveToContent skips the XML declaration, whitespace and comments, so
                // GetAttribute reads the format attribute from the root element.
                xmlReader.MoveToContent();

                string templateFormat = xmlReader.GetAttribute(TemplateFormat.TEMPLATE_FORMAT_ATTRIBUTE);

                // A template is read only when its root format attribute equals
                // TEMPLATE_FORMAT_VALUE. Any other or missing value falls through to the final
                // Extract_Error return, with both outputs null.
                if (templateFormat == TemplateFormat.TEMPLATE_FORMAT_VALUE)
                {
                    // The result of ReadTemplateData is returned as it is, even when it is not
                    // Success; filtering runs only on Success with a non-null value group.
                    TemplateTransferResult result = ReadTemplateData(ref xmlReader, Passwords, out templateValueGroup, out unwritableParameters);
                    if (result == TemplateTransferResult.Success && templateValueGroup != null)
                    {
                        MessageLogger.MessageLog.Write("Removing unwritable parameters from save ...", MessageLogger.MessageType.Verbose);

                        IParameter[] parameters = unwritableParameters.GetAll();
                        if (parameters != null)
                        {
                            foreach (IParameter p in parameters)
                            {
                                // The value list is taken again for each unwritable parameter, so
                                // it reflects earlier removals. ToList copies it, so that Remove
                                // does not change the collection being enumerated. Matching
                                // compares ID only, while removal uses both GroupID and ID.
                                List<ParameterValueCore> tempParameters = templateValueGroup.GetAll<ParameterValueCore>().ToList();
                                bool parameterRemoved = false;

                                foreach (ParameterValueCore t in tempParameters)
                                {
                                    if (p.ID == t.ID)
                                    {
                                        templateValueGroup.Remove(p.GroupID, p.ID);
                                        parameterRemoved = true;
                                        break;
                                    }
                                }

                                if (!parameterRemoved)
                                {
                                    MessageLogger.MessageLog.Write("Unexpected error. Could not remove " + p.Name + " from save.", MessageLogger.MessageType.Verbose);
                                }
                            }
                        }

                        IParameterValueGroup tempValueGroup = new ParameterValueGroup();
                        // After the removals, values whose text equals the text of
                        // NULL_PARAM_VALUE are left out, so parameters with no real value in the
                        // template are not saved.
                        tempValueGroup.AddRange(templateValueGroup.GetAll<IParameterValue>().Where(parameter => ParameterValue<object>.NULL_PARAM_VALUE.ToString() != parameter.Value.ToString()));
                        writableParameters = tempValueGroup;
                    }

                    Written = writableParameters;
                    Unwritten = unwritableParameters;

                    return result;
                }
            }
            catch (System.Exception exception)
            {
                // Any exception while reading or filtering gives Extract_Error with both outputs
                // null; the exception is neither logged nor rethrown.
                Written = null;
                Unwritten = null;

                return TemplateTransferResult.Extract_Error;
            }

            Written = null;
            Unwritten = null;

            return TemplateTransferResult.Extract_Error;
        }

        /// <summary>
        /// This method is requested when a transfer has changed status
        /// </summary>
        private void StatusHandleMethod(TemplateTransferStatus status, int count)
        {
            // The null check skips raising the event when nobody has subscribed; count goes into
            // TemplateTransferEventArgs unchanged.
            if (_templateTransferStatus != null)
            {
                this._templateTransferStatus(this, new TemplateTransferEventArgs(status, count));
            }
        }
    }
}
