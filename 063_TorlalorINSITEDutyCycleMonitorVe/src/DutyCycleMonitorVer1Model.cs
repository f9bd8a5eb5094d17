using Torlalor.INSITE.CNL.SpecialFeatures;
using System;
using System.Runtime.InteropServices;
using CMMNLib;
using Torlalor.INSITE.Kernel.Component.Base;
using ECMSERVICESAPILib;
using System.Collections.Generic;
using Interop.VersionServiceLib;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.MessageLogger;
using System.Windows;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Services;
using CommonFeatureMessages;
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.Kernel.DataServices;


namespace Torlalor.INSITE.DutyCycleMonitorVer1
{
    /// <summary>
    /// ClassInterfaceType.None exposes this class to COM only through the interfaces it implements.
    /// The Guid and ProgId are the registered identity, so changing either breaks clients that
    /// create it by those values.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.DutyCycleMonitorVer1Model.1")]
    [Guid("DEF9B5A4-FA7E-4CDD-A0B4-3623455F8759")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class DutyCycleMonitorVer1Model : ECMPropertyPageHelper, IDutyCycleMonitorVer1Model, CONMANEVENTSLib.IConnectionLostEvents
    {

        #region Inbox AddIn compatible error handling.

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;



        void HandleError(FeatureError e)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(e));
        }

        #endregion

        #region IPropertyPage and ECMPropertyPageHelper overrides
        protected override void Init(string regKeyPath)
        {
            ecmServices = ECMServices;
            moduleId = ModuleId;
            ecuDataService = Services;
        }

        private bool FeatureInitialized = true;

        protected override void UnLoad()
        {
            // The helper gives the data service back to the kernel after this.
            ecuDataService = null;
        }

       
        #endregion

        #region Member variables

        private IECUDataService ecuDataService;
        private object kernel;
        private IECMServices ecmServices;
        private int moduleId;

        private bool IsotimeDataAvailable()
        {     
            // False from a lost connection until it is restored.
            return FeatureInitialized;

        }
     
        /// <summary>
        /// The active region of each map: the first value of each element of the collection.
        /// </summary>
        private List<long> GetActiveRegions(IParametersCollection ecmServicesAPIParams)
        {
            List<long> regions = new List<long>();
            for (int map = 0; map < ecmServicesAPIParams.Count; map++)
            {
                regions.Add(Convert.ToInt64(ecmServicesAPIParams.get_Item(map).get_Item(0).RawValue, System.Globalization.CultureInfo.InvariantCulture));
            }
            return regions;
        }

        #endregion Member variables

        #region ECMParameter
       
        /// <summary>
        /// The detect type of the ECU the feature works on.
        /// </summary>
        public int GetDetectType()
        {
            return ECU.ECUDetectType;
        }

        #region Download/Read
      

        /// <summary>
        /// An axis of the map on a Core2 ECM: its breakpoints, the parameters from parameterId on.
        /// Returns null rather than an empty list when the ECM gives none, so callers must check
        /// for null before iterating.
        /// </summary>
        public List<string> Read_DCM_Axis(string parameterId)
        {
            return ReadItems(parameterId, false);
        }

        /// <summary>
        /// The data plate of the map on a Core2 ECM: the time spent in each region, as a percentage
        /// of the total time.
        /// </summary>
        public List<string> Read_DCM_DataPlate_Axis(string parameterId, string totaltimeParameter)
        {
            return ToPercentages(ReadItems(parameterId, false), ReadItems(totaltimeParameter, false));
        }

        /// <summary>
        /// An axis of the map on a Core1 ECM, read as its data plate items.
        /// </summary>
        public List<string> Read_DCM_Axis_Core1(string parameterId)
        {
            return ReadItems(parameterId, true);
        }

        public List<string> Read_DCM_DataPlate_Core1(string parameterId, string totalTimeParameter)
        {
            return ToPercentages(ReadItems(parameterId, true), ReadItems(totalTimeParameter, true));
        }

        /// <summary>
        /// The region of the map (0 the first) the engine works in now, as the ECM's array of active
        /// regions holds it; 0 when the ECM does not give it.
        /// </summary>
        public long GetActiveRegion(int map)
        {
            IParametersCollection regions = ReadActiveRegions();
            List<long> active = regions == null ? new List<long>() : GetActiveRegions(regions);
            return map >= 0 && map < active.Count ? active[map] : 0;
        }

        #endregion Download/Read

        #region IAddIn Members



        public void setKernel(string registryPath, object kernel, string bstrConnetionId, Int32 ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
            this.kernel = kernel;
        }

        /// <summary>
        /// The parameter's name and unit from the metadata; null when it cannot be had.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                int id = int.Parse(parameterId, System.Globalization.CultureInfo.InvariantCulture);
                IMetadataServices metadata = ECMServices.MetadataServices;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ECU.ECUType, id);
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ECU.ECUType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        #endregion

        public bool IsImageConnection()
        {
            return ECMServices.Connections.Get(ConnectionId).ConnectionType == ConnectionType.Image;
        }

        #region DM02MapReset
        /// <summary>
        /// Runs the map (DM02) reset on the ECM with the map type selected. Both out parameters
        /// must be assigned before returning: the ECM's response code (0 when it took the reset,
        /// -1 when it was not asked) and why the reset did not take place.
        /// </summary>
        public void ResetMapData(out System.Int32 responseCode, System.Int32 _MapTypeSelectedIndex, out ResetMapErrorType error)
        {
            responseCode = -1;
            error = ResetMapErrorType.ConnectionLost;
            if (IsotimeDataAvailable())
            {
                try
                {
                    IParameterValueGroup inputArgs = new ParameterValueGroup();
                    inputArgs.Add(MapTypeParameter, _MapTypeSelectedIndex);
                    IGroup outParams;
                    responseCode = ecuDataService.ExecuteOperation(MapResetOperation, inputArgs, out outParams);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                error = responseCode == 0 ? ResetMapErrorType.None : ResetMapErrorType.ResetFailed;
            }
            if (error != ResetMapErrorType.None)
            {
                HandleError(FeatureError.ResetMapDataFailed);
            }
        }
        #endregion

        /// <summary>
        /// The duty cycle monitor's status the ECM reports; 0 when it cannot be read.
        /// </summary>
        public Int32 GetFeatureStatus()
        {
            try
            {
                IParameter status = ecuDataService.ReadParameter(FeatureStatusParameter);
                if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return Convert.ToInt32(status.RawValue, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            HandleError(FeatureError.FailedToReadParameterData);
            return 0;
        }

        #region Loss of Connection

        public void ConnectionInterrupted()
        {
            FeatureInitialized = false;
        }

        public void ConnectionRestored()
        {
            FeatureInitialized = true;
        }
        #endregion

        #endregion




    }
}
