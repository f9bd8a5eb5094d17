/*
 * Exposes three numeric routines to COM clients through one interface. Each method takes scalar
 * settings and double arrays as inputs and returns its results through ref parameters, plus a
 * return value on two of them.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.MatlabServices
{
	/// <summary>
	/// COM clients bind to this fixed interface identifier, so changing it breaks clients
	/// registered against the current one.
	/// </summary>
	[Guid("2003CA83-4E2C-4FBF-B00B-AD68C8277FCC")]
	[ComVisible(true)]
	public interface IMatlabServices
	{
		/// <summary>
		/// Returns nothing, so every result comes back through the ten ref parameters, which a C#
		/// caller must initialize before the call.
		/// </summary>
		void SONOx_Stability_Function(int Window1Length, int Window2Length, double SteadyNOxDeltaThd, double SlopeDifferenceThd, double SONOxRMSNoiseThd, double EONOxRMSNoiseThd, double[] t_local, double[] EONOx_local, double[] SONOx_local, ref bool SO_in_range, ref bool SO_higher_than_EO, ref bool SO_stable, ref bool SO_noisy, ref bool EO_noisy, ref double EONOx_Slope, ref double EONOx_Mean, ref double EONOx_RMS_Res, ref double SONOx_Slope, ref double SONOx_Mean, ref double SONOx_RMS_Res);
		/// <summary>
		/// Returns an int and also writes four ref doubles.
		/// </summary>
		int postProcessAnalysis(double Spd_tgt1, double Spd_tgt2, int f_s, double LowTemp_Llim, double LowTemp_Ulim, double HighTemp_Llim, double HighTemp_Ulim, double LowTempCEThd, double HighTempCEThd, double[] EONOx_Comp_Value, double[] J39_AFT_Intake_NOx_Read_Stbl, double[] V_SCM_ppm_SCR_Out_NOx_PreClamp, double[] J39_AFT_Outlet_NOx_Read_Stbl, double[] C_CBR_Main_SOI_Increment, double[] C_EXM_EngSpdTgt_LLim, double[] V_ATP_fg_Turbo_Out, double[] V_AIM_trc_SCR_In, double[] C_SCL_ANR_Max, ref double Low_CE, ref double Low_T, ref double High_CE, ref double High_T);
		/// <summary>
		/// Returns a double and also writes three ref values. The previous values arrive by value,
		/// while cumE is passed by ref.
		/// </summary>
		double DOC_PID_Controller(double T1, double T2, double[] T1_Ref, double[] T2_Ref, double FF, double P, double I, double LLim, double ULim, int dt, double Prev_E, double Prev_cumE, double T2_thresh, ref double VG_En, ref double VG_Cm, ref double cumE);
	}
}
