/*
 * Loads the reference data once, at construction, and then hands out the sections of one chosen
 * product. Every getter except the last reads one member of that product through the
 * null-conditional operator, so when no product was chosen each of them returns null rather than
 * throwing. The monitor list comes from the reader itself and does not depend on which product was
 * picked.
 */
using System.Collections.Generic;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class ARADatabaseProvider
	{
		/// <summary>
		/// Kept after construction only to answer GetParametersToMonitorList; the product data is
		/// taken from it once.
		/// </summary>
		private ARADatabaseReader databaseReader;

		/// <summary>
		/// May be null when the file has neither a matching ID nor an "unknown" product; every
		/// section getter relies on the ?. operator to cope with that.
		/// </summary>
		private Product connectedProduct;

		/// <summary>
		/// Returns the product's own section object, so any change a caller makes to it is seen by
		/// later calls.
		/// </summary>
		public AftDocdCalculationValue GetaftdocdcalculationvalueInformation()
		{
			return connectedProduct?.aft_docd_calculation_value;
		}

		/// <summary>
		/// Reads the reference file and takes the product of the given number (else the file's
		/// "unknown" product); with neither, every getter gives null.
		/// </summary>
		public ARADatabaseProvider(string ARADatabasePath, string ProductID)
		{
			// The reader reads and parses the whole file here, so a missing or unreadable file
			// throws out of this constructor.
			databaseReader = new ARADatabaseReader(ARADatabasePath);
			// A product ID that is not an integer can throw FormatException during this lookup.
			connectedProduct = databaseReader.GetConnectedProductData(ProductID);
		}

		public BoostPressure GetBoostPressureInformation()
		{
			return connectedProduct?.Boost_Pressure;
		}

		public MaximumDpfOutTemperatureDuring GetMaximum_dpf_out_temperature_duringInformation()
		{
			return connectedProduct?.maximum_dpf_out_temperature_during;
		}

		public StartDocInletTemperature GetStart_doc_inlet_temperatureInformation()
		{
			return connectedProduct?.start_doc_inlet_temperature;
		}

		public AftertreatmentHistoryRegenerationLog GetAftertreatment_History_Regeneration_LogInformation()
		{
			return connectedProduct?.Aftertreatment_History_Regeneration_Log;
		}

		public CatalystOutletTemperature GetCatalyst_Outlet_TemperatureInformation()
		{
			return connectedProduct?.Catalyst_Outlet_Temperature;
		}

		public CatalystInletTemperature GetCatalyst_Inlet_TemperatureInformation()
		{
			return connectedProduct?.Catalyst_Inlet_Temperature;
		}

		public CatalystSootFilterOutletTemperature GetCatalystSootFilterOutletTemperatureInformation()
		{
			return connectedProduct?.Catalyst_Soot_Filter_Outlet_Temperature;
		}

		public CoolantTemperature GetCoolant_TemperatureInformation()
		{
			return connectedProduct?.Coolant_Temperature;
		}

		public CrankcasePressure GetCrankcasePressureInformation()
		{
			return connectedProduct?.Crankcase_Pressure;
		}

		public DeltaPressureSpec GetDeltaPressureSpecInformation()
		{
			return connectedProduct?.DeltaPressureSpec;
		}

		public DPFPressureSpec GetDPFPressureSpecInformation()
		{
			return connectedProduct?.DPFPressureSpec;
		}

		public EGROrificeTemperature GetEGR_Orifice_TemperatureInformation()
		{
			return connectedProduct?.EGR_Orifice_Temperature;
		}

		public EGRValvePosition GetEGR_Valve_PositionInformation()
		{
			return connectedProduct?.EGR_Valve_Position;
		}

		public EGRValvePressure GetEGR_Valve_PressureInformation()
		{
			return connectedProduct?.EGR_Valve_Pressure;
		}

		public EngineSpeed GetEngine_SpeedInformation()
		{
			return connectedProduct?.Engine_Speed;
		}

		public ExhaustPressure2 GetExhaust_Pressure2Information()
		{
			return connectedProduct?.Exhaust_Pressure2;
		}

		public GoodDataCount GetGoodDataCountInformation()
		{
			return connectedProduct?.GoodDataCount;
		}

		public InstantaneousPercentLoad GetTInstantaneous_Percent_LoadInformation()
		{
			return connectedProduct?.Instantaneous_Percent_Load;
		}

		public TurbochargerSpeed GetTurbocharger_SpeedInformation()
		{
			return connectedProduct?.Turbocharger_Speed;
		}

		public VGTActuatorPosition GetVGT_Actuator_PositionInformation()
		{
			return connectedProduct?.VGT_Actuator_Position;
		}

		public VGTActuatorPositionCommanded GetVGTActuatorPositionCommandedInformation()
		{
			return connectedProduct?.VGT_Actuator_Position_Commanded;
		}

		public DOCEfficiency GetDOC_efficiency()
		{
			return connectedProduct?.DOC_Efficiency;
		}

		/// <summary>
		/// Not guarded by ?. and returns the reader's list object itself, not a copy, whatever
		/// product was chosen.
		/// </summary>
		public List<string> GetParametersToMonitorList()
		{
			return databaseReader.GetParametersToMonitorList();
		}
	}
}
