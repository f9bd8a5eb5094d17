/*
 * Tells whether a run operation failed when starting or when reading.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   public enum RunOperationEventError
   {
     StartOperationFailed,
     ReadOperationFailed,
   }
 }
