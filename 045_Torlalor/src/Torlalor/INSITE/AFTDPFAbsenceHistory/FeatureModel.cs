using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using ECMSERVICESAPILib;
using AFTDPFAbsenceHistory.Properties;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// COM-visible model with a fixed Guid and ProgId so the host can create it by ProgId; changing
    /// either breaks that lookup.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FE89F18B-17B5-40DB-BB41-2BE159E7C548")]
    [ProgId("Torlalor.AFTDPFAbsenceHistoryModel.1")]
    [ComVisible(true)]
    public partial class FeatureModel : ECMPropertyPageHelper, IFeatureModel
    {
        #region Fields
        private IMonitorService monitorService;
        private IECMServices ecmService;

        private EventHandler<MonitorUpdatedEventArgs> monitorUpdatedEventHandler;
        private EventHandler<ErrorOccurredEventArgs> errorOccuredEventHandler;
        private object syncObject = new object();
        private IECUDataService ecuDataService;
        private Int32 moduleId = -1;
        #endregion

        #region IFeatureModel Events
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                errorOccuredEventHandler += value;
            }
            remove
            {
                errorOccuredEventHandler -= value;
            }
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add
            {
                monitorUpdatedEventHandler += value;
            }
            remove
            {
                monitorUpdatedEventHandler -= value;
            }
        }
        #endregion

        #region IFeatureModel Methods


        #region Helper Methods
        /// <summary>
        /// Runs under syncObject, so one monitor update is handled at a time and the message boxes
        /// below block later updates until closed.
        /// </summary>
        void monitorService_DisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            //If there is an exceptionat any stage then  it needs to be conveyed to the presenter 
            lock (syncObject)
            {
                System.Windows.Forms.DialogResult resultValue;
                string Warningmessage = string.Empty;
                string messageBoxCaption = string.Empty;

                switch (e.UpdateReason)
                {
                    case MonitorUpdateReason.Normal:
                        {
                            // Every Normal update goes to the presenter first; this throws if
                            // nothing has subscribed to MonitorUpdated. The args take the id and
                            // value as texts.
                            monitorUpdatedEventHandler(this, new MonitorUpdatedEventArgs(Convert.ToString(e.ItemId, System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(e.ItemValue, System.Globalization.CultureInfo.InvariantCulture)));

                            // An empty string on item 3 makes the user stop the read; Equals
                            // compares by value, so only the empty string matches, not null.
                            if (e.ItemId == 3 && Equals(e.ItemValue, string.Empty))
                            {
                                Warningmessage = "Stop the Data Monitoring";
                                messageBoxCaption = "Warning message";
                                resultValue = System.Windows.Forms.MessageBox.Show(Warningmessage, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                if (resultValue == System.Windows.Forms.DialogResult.OK)
                                {
                                    monitorService.StopRead();
                                }
                            }
                            else if (e.ItemId == 4 && Equals(e.ItemValue, 0))
                            {
                                Warningmessage = "Clear the Absence History";
                                messageBoxCaption = "Warning message";
                                resultValue = System.Windows.Forms.MessageBox.Show(Warningmessage, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                if (resultValue == System.Windows.Forms.DialogResult.OK)
                                {
                                    monitorService.StopRead();
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Raises the ErrorOccurred event.
        /// </summary>
        /// <param name="e"></param>
        private void RaiseErrorOccurred(FeatureError e)
        {
            // Copies Text into Message so subscribers reading Message see the error text. No
            // handler may be attached yet (an error while the helper's Init creates the services,
            // before the presenter listens).
            e.Message = e.Text;
            errorOccuredEventHandler?.Invoke(this, new ErrorOccurredEventArgs(e));
        }
        #endregion

        #endregion
        #region ECMPropertyPageHelper Methods
        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            CreateECMServices(); //Creating the ECMApi Interface
        }
        protected override void UnLoad()
        {
            // Stop the refresh and the read before dropping the service references, so no update
            // arrives once the handler is detached.
            StopMonitorRefresh();
            monitorService.StopRead();
            ecmService = null;
            // Detach the handler while monitorService is still set; after the next line it would
            // throw a NullReferenceException.
            monitorService.DisplayValueUpdated -= new EventHandler<DisplayValueUpdatedEventArgs>(monitorService_DisplayValueUpdated);
            monitorService = null;
            ecuDataService = null;
        }
        /// <summary>
        /// Creates the ECM services and subscribes to monitor updates.
        /// </summary>
        private void CreateECMServices()
        {
            FeatureLogParameters parameters = new FeatureLogParameters();
            try
            {
                // Any failure here is reported through GenerateError, which leaves the service
                // fields null; later calls that use them then throw.
                ecmService = (IECMServices)ECMFactory.Create("ECMServicesAPI.ECMServices");
                //Get the Services from ECM           
                monitorService = ecmService.GetMonitorService();
                ecuDataService = (IECUDataService)ecmService.GetECUDataService();
                monitorService.DisplayValueUpdated += new EventHandler<DisplayValueUpdatedEventArgs>(monitorService_DisplayValueUpdated);
            }
            catch (Exception ex)
            {
                GenerateError(true, CreateError("Configuration", 100, "Error while creating the ECM services: " + ex.Message, "AFTDPFAbsenceHistoryModel.cs", "ECMServices()"), ref parameters);
            }
        }
        /// <summary>
        /// Requests the absence history parameters from the module.
        /// </summary>
        private void RequestMonitorParameters()
        {
            // Does nothing until the services exist and SetKernel has given a module id other than
            // -1.
            if (ecmService != null)
            {
                if (moduleId != -1)
                {
                    IECUDataMap datamap = ecuDataService.CreateECUDataMap();

                    ECUDataList dataList = (ECUDataList)datamap.DataList;

                    // Item sizes are set by data list index before the parameters are added; 2 and
                    // 4 are the byte sizes for those entries.
                    dataList.Item(3).ItemSize = 2;
                    dataList.Item(2076).ItemSize = 4;
                    datamap.Add(20, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(21, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2071, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2073, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2074, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2075, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2076, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(2544, moduleId, 1, 0, TriggerType.OnRequest);
                    datamap.Add(16170, moduleId, 1, 0, TriggerType.OnRequest);
                    // A single CopyData call requests all the parameters added above.
                    ecuDataService.CopyData(datamap, 0, true);  // Turn on read of parameters to be refreshed
                }
            }
        }
        /// <summary>
        /// Fills the entry of one recent DPF absence event from the ECM: its slot's engine hours
        /// and duration (hh:mm:ss), the slot's number as its occurrence. An empty slot (no engine
        /// hours) gives no entry; a slot that cannot be read is reported and gives none.
        /// </summary>
        /// <param name="profileID">The slot, from 0.</param>
        /// <param name="moduleID">The ECU the event is read from.</param>
        /// <param name="logParameters">The entry; null when the slot gives none.</param>
        private void UpdateLogParameters(int profileID, string moduleID, ref FeatureLogParameters logParameters)
        {
            IECUDataMap dataMap = ecuDataService.CreateECUDataMap();
            int engineHoursId = RecentEventFirstParameterId + 2 * profileID;
            dataMap.Add(engineHoursId, Convert.ToInt32(moduleID), 1, 0, TriggerType.OnRequest);
            dataMap.Add(engineHoursId + 1, Convert.ToInt32(moduleID), 1, 0, TriggerType.OnRequest);
            ecuDataService.CopyData(dataMap, 0, false);
            object engineHours = dataMap.DataList.Item(0).RawValue;
            object duration = dataMap.DataList.Item(1).RawValue;
            if (engineHours == null || duration == null)
            {
                GenerateError(true, FeatureError.FailedToReadParameterData, ref logParameters);
                return;
            }
            if (Convert.ToDouble(engineHours) == 0)
            {
                logParameters = null;
                return;
            }
            logParameters.Occurrence = Convert.ToString(profileID + 1);
            logParameters.EngineHours = Convert.ToString(engineHours, System.Globalization.CultureInfo.InvariantCulture);
            logParameters.Duration = FormatDuration(Convert.ToDouble(duration));
        }

        /// <summary>
        /// The recent DPF absence events the ECM keeps, in the order of its slots up to the first
        /// empty one (or one that cannot be read); none before the services and the module are
        /// there.
        /// </summary>
        public ICollection<FeatureLogParameters> InternalReadRDPFAEIParmArray()
        {
            List<FeatureLogParameters> events = new List<FeatureLogParameters>();
            if (ecuDataService == null || moduleId == -1)
            {
                return events;
            }
            for (int profileID = 0; profileID < RecentEventCount; profileID++)
            {
                FeatureLogParameters logParameters = new FeatureLogParameters();
                UpdateLogParameters(profileID, Convert.ToString(moduleId), ref logParameters);
                if (logParameters == null)
                {
                    break;
                }
                events.Add(logParameters);
            }
            return events;
        }

        public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            // Only stores the module id; the other arguments are not used here, and monitoring
            // stays off while moduleId is -1.
            moduleId = ModuleID;
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Uses ecuDataService without a null check, so this must not be called before
            // CreateECMServices succeeds or after UnLoad.
            IECUDataMap dataMap = this.ecuDataService.CreateECUDataMap();
            // parameterId must be a decimal integer string; otherwise Convert.ToInt32 throws
            // FormatException, and it throws OverflowException past Int32 range.
            dataMap.Add(Convert.ToInt32(parameterId), this.moduleId);
            ECUData data = dataMap.DataList.Item(0);
            ParameterDisplayInfo displayInfo = new ParameterDisplayInfo
            {
                Text = data.Name,
                DataType = Convert.ToString(data.DataType),
                Resolution = (int)data.Resolution,
                Minimum = data.Minimum.ToString(),
                Maximum = data.Maximum.ToString()
            };
            return displayInfo;
        }

        public string GetParameterRawValue(int parameterId)
        {
            IECUDataMap dataMap = this.ecuDataService.CreateECUDataMap();
            dataMap.Add(parameterId, this.moduleId, 1, 0, TriggerType.OnRequest);
            ecuDataService.CopyData(dataMap, 0, true);
            // int.Equals here is object.Equals, so a null RawValue gives an empty string rather
            // than a NullReferenceException.
            return !int.Equals(dataMap.DataList.Item(0).RawValue, null) ? dataMap.DataList.Item(0).RawValue.ToString() : string.Empty;
        }
        #endregion
        /// <summary>
        /// Returns once the request is issued; values arrive later through MonitorUpdated.
        /// </summary>
        public void BeginMonitoring()
        {
            RequestMonitorParameters();
        }
    }
}
