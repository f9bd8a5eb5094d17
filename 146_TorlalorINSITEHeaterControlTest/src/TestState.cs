/*
 * Test lifecycle states numbered from 0, including failure and invalid-state outcomes.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   public enum TestState
   {
     Initialize,
     Precondition,
     Running,
     Stopped,
     OperationFailed,
     InvalidAppState,
     InvalidArgState,
   }
 }
