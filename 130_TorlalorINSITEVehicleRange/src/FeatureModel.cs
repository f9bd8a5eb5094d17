using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// The Guid and ProgId identify this class to COM clients through registration, so changing
    /// either leaves existing registrations pointing at a class that no longer exists.
    /// </summary>
    [Guid("FF872538-2516-4ED8-85F8-52F6A8783D37")]
    [ProgId("Torlalor.INSITE.VehicleRangeModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        /// <summary>
        /// COM activation needs a public parameterless constructor, so this one must stay even if
        /// others are added.
        /// </summary>
        public FeatureModel() { }

        private EventHandler<ErrorOccurredEventArgs> m_ErrorOccurred;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
            }

            remove
            {
            }
        }
        private void ApplicationLevelError(FeatureError e)
        {
        }

        protected override void Init(string regKeyPath)
        {
        }

        protected override void UnLoad()
        {
        }
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            return default(ParameterDisplayInfo);
        }

        public string RemoveExtraZero(string value)
        {
            return null;
        }
        public bool IsEngineRunning()
        {
            return true;
        }
        public string GetDisplayValue(string tokenId)
        {
            return null;
        }
        public bool IsTISSupported(int lTisId)
        {
            return true;
        }
        /// <summary>
        /// Both out parameters must be assigned on every path before the method returns, including
        /// early exits.
        /// </summary>
        public void GetLimitValues(string tokenId, out string MinLimitvalue, out string MaxLimitvalue)
        {

            MinLimitvalue = null;
            MaxLimitvalue = null;
        }
        public int GetRawValue(string tokenId)
        {
            return new int();
        }

        private List<int> m_CalculationParamList;
        public List<int> CalculationParamList
        {
            get { return default(List<int>); }
        }

        public bool SetCalSelTypeParameter(string value)
        {
            return true;
        }
        public void WriteParameter(int token, string value)
        {

        }
        public List<int> ReadMonitorParameters()
        {
            return default(List<int>);
        }
        public bool ValidateInputFormat(CalculationMethod selectedCalMethod, string value)
        {
            return true;
        }
        public bool validateParameterLimit(int parameterID, string value)
        {
            return true;
        }
        public bool WriteInputParameters(int parameterID, string value)
        {
            return true;
        }

        private object m_lock;
        private IDataService m_DataService;

        /// <summary>
        /// This is a callback from IConnectionLostEvents, so its name and signature must keep
        /// matching that interface.
        /// </summary>
        public void ConnectionInterrupted()
        {

        }
        /// <summary>
        /// This is the counterpart callback from IConnectionLostEvents and has the same signature
        /// rule.
        /// </summary>
        public void ConnectionRestored()
        {

        }
        public bool CheckImageConnection()
        {

            return true;
        }

    }
}
