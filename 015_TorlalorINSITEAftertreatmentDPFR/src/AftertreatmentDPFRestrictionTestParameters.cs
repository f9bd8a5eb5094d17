using System;
using System.Globalization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The test's parameters on its ECU: a parameter is named by its id (as text) or by its name in
    /// the metadata; its value is read through the helper's data service and shown as the metadata
    /// converts it.
    /// </summary>
    internal class AftertreatmentDPFRestrictionTestParameters
    {
        private readonly IDataService dataService;

        private readonly IMetadataServices metadata;

        private readonly int ecuType;

        public AftertreatmentDPFRestrictionTestParameters(IDataService dataService, IMetadataServices metadata, int ecuType)
        {
            this.dataService = dataService;
            this.metadata = metadata;
            this.ecuType = ecuType;
        }

        /// <summary>
        /// The parameter's id: the number itself, else the id the metadata gives its name (0 when
        /// the metadata does not know it).
        /// </summary>
        public int GetParameterId(string tokenId)
        {
            int id;
            if (int.TryParse(tokenId, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                return id;
            }
            return metadata.ParameterDefinitions.GetParameterId(tokenId);
        }

        /// <summary>
        /// The parameter's display name and units from the metadata; a parameter the metadata
        /// names no display name for is shown by its name.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string tokenId)
        {
            int id = GetParameterId(tokenId);
            IParameterDefinition definition = id == 0 ? null : metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            if (definition == null)
            {
                return new ParameterDisplayInfo(tokenId, string.Empty);
            }
            string displayName = metadata.GetParameterDisplayNameInEnglish(id, ecuType);
            return new ParameterDisplayInfo(string.IsNullOrEmpty(displayName) ? definition.Name : displayName,
                metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The parameter's value as the ECM gives it, for display; a dash when it cannot be read
        /// (the failure is logged).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                int id = GetParameterId(tokenId);
                IParameter parameter = id == 0 ? null : dataService.ReadParameter(id);
                if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
                Logger.Log(MessageType.Error, "AftertreatmentDPFRestrictionTest: " + tokenId + " could not be read");
            }
            catch (ECMServicesException ex)
            {
                Logger.Log(MessageType.Error, "AftertreatmentDPFRestrictionTest: " + tokenId + ": " + ex.Message);
            }
            return AftertreatmentDPFRestrictionTestConstants.Dash;
        }

        /// <summary>
        /// The engine distance for display: whole units of its unit, as the log shows it.
        /// </summary>
        public string GetDisplayValueForEngineDistance(string tokenId)
        {
            string value = GetDisplayValue(tokenId);
            double distance;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out distance))
            {
                return Math.Round(distance).ToString(CultureInfo.CurrentCulture);
            }
            return value;
        }
    }
}
