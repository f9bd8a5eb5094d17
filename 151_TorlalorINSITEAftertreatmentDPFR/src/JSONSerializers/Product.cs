/*
 * Holds one product's record for data-contract serialization. It has two pairs of identifying
 * strings, ProductID with State and ID with Name, plus one member for each of its typed
 * sub-objects. Every member is a plain get/set over its own storage, so the class does no checking
 * or conversion and holds whatever the serializer or a caller puts there. No DataMember gives a
 * Name, so each property's own spelling is the key it is read and written under. A member missing
 * from the input stays null, so code that reads any sub-object must allow for that.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so the private fields are
    /// never written directly; their values pass through the properties below.
    /// </summary>
    [DataContract]
    internal class Product
    {
        #region Product Members
        private string productId;
        private string state;
        private AftDocdCalculationValue aftDocdCalculationValue;
        private AftertreatmentHistoryRegenerationLog aftertreatmentHistoryRegenerationLog;
        private BoostPressure boostPressure;
        private CatalystInletTemperature catalystInletTemperature;
        private CatalystOutletTemperature catalystOutletTemperature;
        private CatalystSootFilterOutletTemperature catalystSootFilterOutletTemperature;
        private CoolantTemperature coolantTemperature;
        private CrankcasePressure crankcasePressure;
        private DeltaPressureSpec deltaPressureSpec;
        private DPFPressureSpec dpfPressureSpec;
        private DOCEfficiency docEfficiency;
        private EGROrificeTemperature egrOrificeTemperature;
        private EGRValvePosition egrValvePosition;
        private EGRValvePressure egrValvePressure;
        private EngineSpeed engineSpeed;
        private ExhaustPressure2 exhaustPressure2;
        private GoodDataCount goodDataCount;
        private InstantaneousPercentLoad instantaneousPercentLoad;
        private MaximumDpfOutTemperatureDuring maximumDpfOutTemperatureDuring;
        private StartDocInletTemperature startDocInletTemperature;
        private TurbochargerSpeed turbochargerSpeed;
        private VGTActuatorPosition vgtActuatorPosition;
        private VGTActuatorPositionCommanded vgtActuatorPositionCommanded;

        /// <summary>
        /// ProductID and ID are separate keys with separate storage, so data filled in under one
        /// leaves the other null.
        /// </summary>
        [DataMember]
        public string ProductID { get { return productId; } set { productId = value; } }
        [DataMember]
        public string State { get { return state; } set { state = value; } }
        /// <summary>
        /// The product's number and name that ARADatabaseReader looks a product up by (keys "ID"
        /// and "Name"; "unknown" names the product taken for a number the file does not hold).
        /// </summary>
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// Name is filled only from its own key; nothing here links it to State or ProductID.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// The lowercase, underscored spelling is the serialized key itself, so renaming this
        /// property, or any one below, to usual C# casing stops it matching existing data.
        /// </summary>
        [DataMember]
        public AftDocdCalculationValue aft_docd_calculation_value { get { return aftDocdCalculationValue; } set { aftDocdCalculationValue = value; } }
        [DataMember]
        public AftertreatmentHistoryRegenerationLog Aftertreatment_History_Regeneration_Log { get { return aftertreatmentHistoryRegenerationLog; } set { aftertreatmentHistoryRegenerationLog = value; } }
        [DataMember]
        public BoostPressure Boost_Pressure { get { return boostPressure; } set { boostPressure = value; } }
        [DataMember]
        public CatalystInletTemperature Catalyst_Inlet_Temperature { get { return catalystInletTemperature; } set { catalystInletTemperature = value; } }
        [DataMember]
        public CatalystOutletTemperature Catalyst_Outlet_Temperature { get { return catalystOutletTemperature; } set { catalystOutletTemperature = value; } }
        [DataMember]
        public CatalystSootFilterOutletTemperature Catalyst_Soot_Filter_Outlet_Temperature { get { return catalystSootFilterOutletTemperature; } set { catalystSootFilterOutletTemperature = value; } }
        [DataMember]
        public CoolantTemperature Coolant_Temperature { get { return coolantTemperature; } set { coolantTemperature = value; } }
        [DataMember]
        public CrankcasePressure Crankcase_Pressure { get { return crankcasePressure; } set { crankcasePressure = value; } }
        /// <summary>
        /// DeltaPressureSpec, DPFPressureSpec and GoodDataCount have no underscores, unlike the
        /// members around them, and each key follows its spelling exactly.
        /// </summary>
        [DataMember]
        public DeltaPressureSpec DeltaPressureSpec { get { return deltaPressureSpec; } set { deltaPressureSpec = value; } }
        [DataMember]
        public DPFPressureSpec DPFPressureSpec { get { return dpfPressureSpec; } set { dpfPressureSpec = value; } }
        [DataMember]
        public DOCEfficiency DOC_Efficiency { get { return docEfficiency; } set { docEfficiency = value; } }
        [DataMember]
        public EGROrificeTemperature EGR_Orifice_Temperature { get { return egrOrificeTemperature; } set { egrOrificeTemperature = value; } }
        [DataMember]
        public EGRValvePosition EGR_Valve_Position { get { return egrValvePosition; } set { egrValvePosition = value; } }
        [DataMember]
        public EGRValvePressure EGR_Valve_Pressure { get { return egrValvePressure; } set { egrValvePressure = value; } }
        [DataMember]
        public EngineSpeed Engine_Speed { get { return engineSpeed; } set { engineSpeed = value; } }
        [DataMember]
        public ExhaustPressure2 Exhaust_Pressure2 { get { return exhaustPressure2; } set { exhaustPressure2 = value; } }
        [DataMember]
        public GoodDataCount GoodDataCount { get { return goodDataCount; } set { goodDataCount = value; } }
        [DataMember]
        public InstantaneousPercentLoad Instantaneous_Percent_Load { get { return instantaneousPercentLoad; } set { instantaneousPercentLoad = value; } }
        /// <summary>
        /// These two keys are lowercase like aft_docd_calculation_value and must keep that spelling
        /// to match the data.
        /// </summary>
        [DataMember]
        public MaximumDpfOutTemperatureDuring maximum_dpf_out_temperature_during { get { return maximumDpfOutTemperatureDuring; } set { maximumDpfOutTemperatureDuring = value; } }
        [DataMember]
        public StartDocInletTemperature start_doc_inlet_temperature { get { return startDocInletTemperature; } set { startDocInletTemperature = value; } }
        [DataMember]
        public TurbochargerSpeed Turbocharger_Speed { get { return turbochargerSpeed; } set { turbochargerSpeed = value; } }
        [DataMember]
        public VGTActuatorPosition VGT_Actuator_Position { get { return vgtActuatorPosition; } set { vgtActuatorPosition = value; } }
        /// <summary>
        /// This is the last member. A new sub-object in the data needs both a DataContract class
        /// and a DataMember property here, or its key is skipped when the data is read.
        /// </summary>
        [DataMember]
        public VGTActuatorPositionCommanded VGT_Actuator_Position_Commanded { get { return vgtActuatorPositionCommanded; } set { vgtActuatorPositionCommanded = value; } }
        #endregion
    }
}
