using System.Collections.Generic;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	/// <summary>
	/// Answers parameter queries for one connected product from the reference file.
	/// </summary>
	public class ARADatabaseProvider
	{
		private ARADatabaseReader databaseReader;

		private Product connectedProduct;

		public AftDocdCalculationValue GetaftdocdcalculationvalueInformation()
		{
			return null;
		}

		public ARADatabaseProvider(string ARADatabasePath, string ProductID)
		{
			
		}

		public BoostPressure GetBoostPressureInformation()
		{
			return null;
		}

		public MaximumDpfOutTemperatureDuring GetMaximum_dpf_out_temperature_duringInformation()
		{
			return null;
		}

		public StartDocInletTemperature GetStart_doc_inlet_temperatureInformation()
		{
			return null;
		}

		public AftertreatmentHistoryRegenerationLog GetAftertreatment_History_Regeneration_LogInformation()
		{
			return null;
		}

		public CatalystOutletTemperature GetCatalyst_Outlet_TemperatureInformation()
		{
			return null;
		}

		public CatalystInletTemperature GetCatalyst_Inlet_TemperatureInformation()
		{
			return null;
		}

		public CatalystSootFilterOutletTemperature GetCatalystSootFilterOutletTemperatureInformation()
		{
			return null;
		}

		public CoolantTemperature GetCoolant_TemperatureInformation()
		{
			return null;
		}

		public CrankcasePressure GetCrankcasePressureInformation()
		{
			return null;
		}

		public DeltaPressureSpec GetDeltaPressureSpecInformation()
		{
			return null;
		}

		public DPFPressureSpec GetDPFPressureSpecInformation()
		{
			return null;
		}

		public EGROrificeTemperature GetEGR_Orifice_TemperatureInformation()
		{
			return null;
		}

		public EGRValvePosition GetEGR_Valve_PositionInformation()
		{
			return null;
		}

		public EGRValvePressure GetEGR_Valve_PressureInformation()
		{
			return null;
		}

		public EngineSpeed GetEngine_SpeedInformation()
		{
			return null;
		}

		public ExhaustPressure2 GetExhaust_Pressure2Information()
		{
			return null;
		}

		public GoodDataCount GetGoodDataCountInformation()
		{
			return null;
		}

		public InstantaneousPercentLoad GetTInstantaneous_Percent_LoadInformation()
		{
			return null;
		}

		public TurbochargerSpeed GetTurbocharger_SpeedInformation()
		{
			return null;
		}

		public VGTActuatorPosition GetVGT_Actuator_PositionInformation()
		{
			return null;
		}

		public VGTActuatorPositionCommanded GetVGTActuatorPositionCommandedInformation()
		{
			return null;
		}

		public DOCEfficiency GetDOC_efficiency()
		{
			return null;
		}

		/// <summary>
		/// Names of the parameters to watch while the analysis runs.
		/// </summary>
		public List<string> GetParametersToMonitorList()
		{
			return null;
		}
	}
}
