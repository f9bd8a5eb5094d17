/*
 * Reads and writes the vehicle range calculation parameters on the ECM for a COM-visible feature,
 * through the data service taken from the base helper. Init must run first, because it creates the
 * lock, the data service reference and the parameter list that the other methods use. Every read
 * goes through Read, which returns null and raises ErrorOccurred on failure; callers turn that
 * null into an empty string, null limits or zero. Writes go through WriteInputParameters under the
 * lock and report failure as false. Input text is checked for number format and against the limits
 * the ECM reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.VehicleRange
{
    [Guid("FF872538-2516-4ED8-85F8-52F6A8783D37")]
    [ProgId("Torlalor.INSITE.VehicleRangeModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        public FeatureModel() { }

        /// <summary>
        /// The calculation method the technician picks (CalSel); the part names no ids, so they
        /// take its range 0x0130nnnn.
        /// </summary>
        internal const int CalSelToken = 0x01300001;

        /// <summary>
        /// The inputs of the distance, fuel and time methods, in that order.
        /// </summary>
        internal static readonly int[] InputTokens = { 0x01300002, 0x01300003, 0x01300004 };

        /// <summary>
        /// The calculation output: vehicle range, instantaneous and total average fuel economy.
        /// </summary>
        internal static readonly int[] OutputTokens = { 0x01300005, 0x01300006, 0x01300007 };

        /// <summary>
        /// Backing delegate for ErrorOccurred; the explicit add and remove accessors only combine
        /// and remove handlers on it.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> m_ErrorOccurred;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                m_ErrorOccurred += value;
            }

            remove
            {
                m_ErrorOccurred -= value;
            }
        }
        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void ApplicationLevelError(FeatureError e)
        {
            m_ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(e));
        }

        /// <summary>
        /// The list ends up with seven tokens: CalSel, then the distance, fuel and time inputs,
        /// then the three outputs.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            m_lock = new object();
            m_DataService = Services;
            m_CalculationParamList = new List<int> { CalSelToken };
            m_CalculationParamList.AddRange(InputTokens);
            m_CalculationParamList.AddRange(OutputTokens);
        }

        protected override void UnLoad()
        {
        }
        /// <summary>
        /// The ECU type comes from the first system of the connection for ModuleId. Any failure,
        /// including a non-numeric id, goes to HandleException and yields an empty name and unit.
        /// The unit is empty when the ECU has no definition for the id.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return new ParameterDisplayInfo(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Trims only when a dot is present. "12.500" gives "12.5", "3.000" gives "3", and "100" is
        /// left as it is.
        /// </summary>
        public string RemoveExtraZero(string value)
        {
            return value.Contains(".") ? value.TrimEnd('0').TrimEnd('.') : value;
        }
        public bool IsEngineRunning()
        {
            return true;
        }
        /// <summary>
        /// Returns an empty string when the read fails.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = Read(tokenId);
            return parameter == null ? string.Empty : parameter.DisplayValue;
        }
        public bool IsTISSupported(int lTisId)
        {
            return m_DataService.IsTISSupported(lTisId);
        }
        /// <summary>
        /// Both limits are null when the read fails. Note that the out parameters are in the order
        /// max, then min.
        /// </summary>
        public void GetLimitValues(string tokenId, out string MaxLimitvalue, out string MinLimitvalue)
        {
            IParameter parameter = Read(tokenId);
            MinLimitvalue = parameter == null ? null : parameter.MinDisplayValue;
            MaxLimitvalue = parameter == null ? null : parameter.MaxDisplayValue;
        }
        /// <summary>
        /// Returns 0 when the read fails. The conversion runs outside Read's try, so a raw value
        /// that cannot be converted throws to the caller.
        /// </summary>
        public int GetRawValue(string tokenId)
        {
            IParameter parameter = Read(tokenId);
            return parameter == null ? 0 : Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
        }

        private List<int> m_CalculationParamList;
        public List<int> CalculationParamList
        {
            get { return m_CalculationParamList; }
        }

        /// <summary>
        /// Stores the technician's chosen method under CalSelToken, locked like any other input
        /// write.
        /// </summary>
        public bool SetCalSelTypeParameter(string value)
        {
            return WriteInputParameters(CalSelToken, value);
        }
        public void WriteParameter(int token, string value)
        {
            m_DataService.WriteParameter(token, (object)value, false, false);
        }
        /// <summary>
        /// Keeps the tokens that read successfully, in list order. Each failed read also raises
        /// ErrorOccurred, so one call can raise up to seven events.
        /// </summary>
        public List<int> ReadMonitorParameters()
        {
            return m_CalculationParamList.FindAll(id => Read(id.ToString(CultureInfo.InvariantCulture)) != null);
        }
        /// <summary>
        /// NumberStyles.Float accepts an exponent and surrounding white space. So "1e3" passes,
        /// while "-1", "abc" and any value with CalculationMethod.None fail.
        /// </summary>
        public bool ValidateInputFormat(CalculationMethod selectedCalMethod, string value)
        {
            // A method with an input takes a number that is not negative.
            double number;
            return selectedCalMethod != CalculationMethod.None && value != null
                && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= 0;
        }
        /// <summary>
        /// A bound that is missing or cannot be parsed is skipped. With max "100" and min "0",
        /// "150" fails, "50" passes, and text that is not a number fails. A failed limit read still
        /// raises ErrorOccurred, and the value is then checked against no bounds.
        /// </summary>
        public bool validateParameterLimit(int parameterID, string value)
        {
            string max, min;
            double number, limit;
            GetLimitValues(parameterID.ToString(CultureInfo.InvariantCulture), out max, out min);
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            return !(double.TryParse(max, NumberStyles.Float, CultureInfo.InvariantCulture, out limit) && number > limit)
                && !(double.TryParse(min, NumberStyles.Float, CultureInfo.InvariantCulture, out limit) && number < limit);
        }
        /// <summary>
        /// Writes are serialized on m_lock. An exception is passed to HandleException and becomes
        /// false instead of propagating.
        /// </summary>
        public bool WriteInputParameters(int parameterID, string value)
        {
            lock (m_lock)
            {
                try
                {
                    WriteParameter(parameterID, value);
                    return true;
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// The parameter read from the ECM; null (and ErrorOccurred) when it cannot be read.
        /// </summary>
        private IParameter Read(string tokenId)
        {
            try
            {
                IParameter parameter = m_DataService.ReadParameter(int.Parse(tokenId, CultureInfo.InvariantCulture));
                // Only a NoError status counts as a successful read. Any other status falls
                // through to the feature-level error below.
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                // After the exception is handled, control falls through, so
                // FailedToReadParameterData is raised as well.
                HandleException(ex);
            }
            ApplicationLevelError(FeatureError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// Guards only the writes in WriteInputParameters; reads do not take it.
        /// </summary>
        private object m_lock;
        private IDataService m_DataService;

        public void ConnectionInterrupted()
        {

        }
        public void ConnectionRestored()
        {

        }
        public bool CheckImageConnection()
        {

            return true;
        }

    }
}
