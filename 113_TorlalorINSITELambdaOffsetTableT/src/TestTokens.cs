/*
 * Identifier tokens kept as constants; most are numeric strings, while Run_Location_token,
 * StateToken, RAMToEEToken and the two limits are ints, so a caller needing the other form must
 * convert.
 */
namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	internal static class TestTokens
	{
		internal const string TestEnable = "30331";

		internal const string TestUserSelective = "0000000";

		internal const string SensedSupplyGasMethanePercent_token = "101049";

		internal const string EngineSpeed_token = "101027";

		internal const string KiloWattLoad_token = "199313";

		internal const string IntakeManifoldPressure_Token = "1040525";

		internal const string TorqueOverBoostCompensation_Token = "199324";

		/// <summary>
		/// The eight intake-manifold pressure tokens run consecutively from 15871 to 15878, in step
		/// with their suffixes 1 to 8.
		/// </summary>
		internal const string IntakeManifoldPressure1_token = "15871";

		internal const string IntakeManifoldPressure2_token = "15872";

		internal const string IntakeManifoldPressure3_token = "15873";

		internal const string IntakeManifoldPressure4_token = "15874";

		internal const string IntakeManifoldPressure5_token = "15875";

		internal const string IntakeManifoldPressure6_token = "15876";

		internal const string IntakeManifoldPressure7_token = "15877";

		internal const string IntakeManifoldPressure8_token = "15878";

		/// <summary>
		/// The two supply-gas methane tokens are 15881 and 15882, consecutive and in step with
		/// their suffixes.
		/// </summary>
		internal const string SupplyGasMethanePercent1_token = "15881";

		internal const string SupplyGasMethanePercent2_token = "15882";

		/// <summary>
		/// The sixteen lambda offset tokens run consecutively from 15885 to 15900, so suffix n maps
		/// to 15884 + n; for example LambdaOffset10 is 15894.
		/// </summary>
		internal const string LambdaOffset1_token = "15885";

		internal const string LambdaOffset2_token = "15886";

		internal const string LambdaOffset3_token = "15887";

		internal const string LambdaOffset4_token = "15888";

		internal const string LambdaOffset5_token = "15889";

		internal const string LambdaOffset6_token = "15890";

		internal const string LambdaOffset7_token = "15891";

		internal const string LambdaOffset8_token = "15892";

		internal const string LambdaOffset9_token = "15893";

		internal const string LambdaOffset10_token = "15894";

		internal const string LambdaOffset11_token = "15895";

		internal const string LambdaOffset12_token = "15896";

		internal const string LambdaOffset13_token = "15897";

		internal const string LambdaOffset14_token = "15898";

		internal const string LambdaOffset15_token = "15899";

		internal const string LambdaOffset16_token = "15900";

		internal const string BaseLambdaOffset_token = "15903";

		internal const string DesiredLambdaLowerLimit_token = "15904";

		internal const string DesiredLambdaUpperLimit_token = "15905";

		internal const string C_AFMODE_token = "15607";

		internal const string MNPAJEN_token = "30332";

		internal const string C2MNPEN_token = "30333";

		internal const int Run_Location_token = 110129;

		internal const int StateToken = 110092;

		internal const int RAMToEEToken = 8;

		/// <summary>
		/// These limits are ints; 15880 lies above the last intake token 15878 and below the first
		/// supply-gas token 15881, and 15884 lies above the last supply-gas token 15882 and below
		/// the first lambda offset 15885.
		/// </summary>
		internal const int MaxLimitOfIntakeParm = 15880;

		internal const int MaxlimitOfSupplyGasParm = 15884;
	}
}
