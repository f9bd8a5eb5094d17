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
    public class DutyCycleMonitorVer1Model : ECMPropertyPageHelper, IDutyCycleMonitorVer1Model, CONMANEVENTSLib.IConnectionLostEvents
    {

        #region Inbox AddIn compatible error handling.

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;



        void HandleError(FeatureError e)
        {

        }

        #endregion

        #region IPropertyPage and ECMPropertyPageHelper overrides
        protected override void Init(string regKeyPath)
        {
        }

        private bool FeatureInitialized = true;

        protected override void UnLoad()
        {

        }

       
        #endregion

        #region Member variables

        private IECUDataService ecuDataService;
        private object kernel;
        private IECMServices ecmServices;
        private int moduleId;

        private bool IsotimeDataAvailable()
        {     
            // FeatureInitialized starts true and nothing here sets it false, so this returns true.
            return FeatureInitialized;

        }
     
        private List<long> GetActiveRegions(IParametersCollection ecmServicesAPIParams)
        {
           return null;
        }

        #endregion Member variables

        #region ECMParameter
       
        public int GetDetectType()
        {
            return 0;
        }

        #region Download/Read
      

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before iterating.
        /// </summary>
        public List<string> Read_DCM_Axis(string parameterId)
        {
            return null;
        }

        public List<string> Read_DCM_DataPlate_Axis(string parameterId, string totaltimeParameter)
        {
            return null;
        }



        public List<string> Read_DCM_Axis_Core1(string parameterId)
        {
            return null;
        }

        public List<string> Read_DCM_DataPlate_Core1(string parameterId, string totalTimeParameter)
        {
            return null;
        }

        public long GetActiveRegion(int map)
        {
            return 0;
        }

        #endregion Download/Read

        #region IAddIn Members



        public void setKernel(string registryPath, object kernel, string bstrConnetionId, Int32 ModuleID)
        {

        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            return null;
        }

        #endregion

        public bool IsImageConnection()
        {
            // Always reports an image connection.
            return true;
        }

        #region DM02MapReset
        /// <summary>
        /// Both out parameters must be assigned before returning. The response code comes back as 0
        /// and the error as its default value, whatever index is passed.
        /// </summary>
        public void ResetMapData(out System.Int32 responseCode, System.Int32 _MapTypeSelectedIndex, out ResetMapErrorType error)
        {
            responseCode = 0;
            error = default(ResetMapErrorType);
        }
        #endregion

        public Int32 GetFeatureStatus()
        {
            return 0;
        }

        #region Loss of Connection

        public void ConnectionInterrupted()
        {

        }

        public void ConnectionRestored()
        {

        }
        #endregion

        #endregion




    }
}
