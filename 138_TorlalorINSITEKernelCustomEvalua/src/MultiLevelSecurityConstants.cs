/*
 * Integer logical tokens for the password-protection states. CustomerInformation registers all
 * nine as its supported entity ids and reads each one from the data service under the same token.
 */
namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	internal class MultiLevelSecurityConstants
	{
		public const int LOGICAL_TOKEN_FOR_MASTER_PASSWORD_STATE = 1020267;

		public const int LOGICAL_TOKEN_FOR_ADJUSTABLE_PASSWORD_STATE = 1020268;

		public const int LOGICAL_TOKEN_FOR_RESET_PASSWORD_STATE = 1020269;

		public const int LOGICAL_TOKEN_FOR_OEM_PASSWORD_STATE = 1020270;
		public const int LOGICAL_TOKEN_FOR_OEM2_PASSWORD_STATE = 1020381;

		public const int LOGICAL_TOKEN_FOR_GHG_IDLE_SHUTDOWN_PASSWORD_STATE = 1020615;

		public const int LOGICAL_TOKEN_FOR_GHG_VEHICLE_SPEED_LIMITER_PASSWEORD_STATE = 1020616;

		public const int LOGICAL_TOKEN_FOR_GHG_POWERTRAIN_PASSWEORD_STATE = 1020617;

		public const int LOGICAL_TOKEN_FOR_GHG_LOW_IDLE_PASSWEORD_STATE = 1020618;
	}
}
