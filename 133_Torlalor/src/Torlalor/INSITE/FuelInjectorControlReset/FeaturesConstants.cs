/*
 * Holds constants for this feature: result codes, an operation ID, a timing value, a tool security
 * level name and a COM class ID.
 */
namespace Torlalor.INSITE.FuelInjectorControlReset
{
    internal static class FeaturesConstants
    {
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int OperationID = 213;
        public const int KeyMessageTime = 30;
        public const string BasicToolSecurity = "Basic";

        public static class Clsids
        {
            /// <summary>
            /// A braced GUID string, the form COM class IDs are given in.
            /// </summary>
            public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
        }
    }
}
