using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// Feature model: reads the injectors' runtime and life remaining and the settings of the ECM's
    /// injector life estimate (engine utilization, fault code type) through the ECU data service of
    /// the feature's connection, keeps the injector values applied on the page, and sends them with
    /// the reset operation.
    /// </summary>
    [ProgId("Torlalor.FuelInjectorLifeResetModel.1")]
    [Guid("92302969-E94F-4EDF-98A6-20AA145C8C31")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        /// <summary>
        /// The values applied and not sent yet, by parameter id, as typed.
        /// </summary>
        private readonly Dictionary<int, string> appliedValues = new Dictionary<int, string>();

        public event EventHandler<InitArgs> Initialised;

        public event EventHandler<ModelArgs> ModelChanged;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public FeaturesModel()
        {
        }

        public bool HasAppliedValues
        {
            get { return appliedValues.Count > 0; }
        }

        /// <summary>
        /// Hands the presenter the feature's texts and the kernel.
        /// </summary>
        public void Initialize()
        {
            ILocalizedStringProvider provider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            provider.StringTable = FeaturesResources.ResourceManager;
            Initialised?.Invoke(this, new InitArgs(this, provider, ECMServices));
        }

        /// <summary>
        /// The number of the ECM's injectors; none when it cannot be read (reported).
        /// </summary>
        public int ReadNumberOfInjectors()
        {
            IParameter parameter = Read(FeaturesConstants.NumberOfInjectorsToken);
            if (parameter == null)
            {
                OnErrorOccurred(FeatureErrorCode.FailedToReadParameterData);
                return 0;
            }
            return Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
        }

        public List<ParameterDisplayInfo> GetParameterDisplayInfo(IList<int> parameterIds)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            var infos = new List<ParameterDisplayInfo>();
            foreach (int parameterId in parameterIds)
            {
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(EcuType, parameterId);
                string unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
                IList<string> choices = definition == null || definition.EnumerationId == 0 ? null
                    : metadata.Enumerations.GetEnumeration(definition.EnumerationId, ConnectionId, ModuleId).DisplayValues;
                // The ECM gives no limits: a runtime is up to MaximumRuntime hours, the others percents.
                bool isRuntime = parameterId >= FeaturesConstants.FirstRuntimeToken && parameterId < FeaturesConstants.FirstLifeRemainingToken;
                infos.Add(new ParameterDisplayInfo(parameterId, metadata.GetParameterDisplayNameInEnglish(parameterId, EcuType), unit,
                    0, isRuntime ? FeaturesConstants.MaximumRuntime : FeaturesConstants.MaximumPercent, choices));
            }
            return infos;
        }

        public string[] ReadValues(IList<int> parameterIds)
        {
            var values = new string[parameterIds.Count];
            bool unread = false;
            for (int i = 0; i < values.Length; i++)
            {
                IParameter parameter = Read(parameterIds[i]);
                unread |= parameter == null;
                values[i] = parameter == null ? FeaturesConstants.UnreadValue : parameter.DisplayValue;
            }
            if (unread)
            {
                OnErrorOccurred(FeatureErrorCode.FailedToReadParameterData);
            }
            return values;
        }

        public void ApplyInjectorValues(int injector, string runtime, string lifeRemaining)
        {
            appliedValues[FeaturesConstants.FirstRuntimeToken + injector - 1] = runtime;
            appliedValues[FeaturesConstants.FirstLifeRemainingToken + injector - 1] = lifeRemaining;
        }

        public bool SendToECM(string engineUtilization, string faultCodeType)
        {
            // The values applied stay until all of them are written, so a send that fails can be
            // sent again.
            try
            {
                foreach (KeyValuePair<int, string> applied in appliedValues)
                {
                    Services.WriteParameter(applied.Key, (object)applied.Value, false, false);
                }
                appliedValues.Clear();
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(FeatureErrorCode.FailedToWriteParameterData);
                return false;
            }

            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeaturesConstants.EngineUtilizationToken, int.Parse(engineUtilization, CultureInfo.InvariantCulture));
                inputArgs.Add(FeaturesConstants.FaultCodeTypeToken, Services.GetRawValueForEnum<int>(FeaturesConstants.FaultCodeTypeToken, faultCodeType));
                IGroup outParams;
                if (Services.ExecuteOperation(FeaturesConstants.ResetOperationId, inputArgs, out outParams) != FeaturesConstants.PositiveResponse)
                {
                    OnErrorOccurred(FeatureErrorCode.FailedToRunOperation);
                    return false;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(FeatureErrorCode.FailedToRunOperation);
                return false;
            }
            ModelChanged?.Invoke(this, new ModelArgs(this));
            return true;
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter Read(int parameterId)
        {
            try
            {
                IParameter parameter = Services.ReadParameter(parameterId);
                if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return null;
        }

        private int EcuType
        {
            get { return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType; }
        }

        private void OnErrorOccurred(FeatureErrorCode error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
