/*
 * Holds a COM class id string, ConManWorker, in registry GUID form.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	internal static class Clsids
	{
		public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
	}
}
