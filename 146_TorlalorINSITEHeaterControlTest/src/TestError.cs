/*
 * Test error codes: None is 0, and each failure has an explicit numeric code.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   public enum TestError
   {
     None = 0,
     FailedToReadParameterData = 48000, // 0x0000BB80
     FailedToReadTestStatusEnum = 48001, // 0x0000BB81
     StopOperationFailed = 15047, // 0x00003AC7
   }
 }
