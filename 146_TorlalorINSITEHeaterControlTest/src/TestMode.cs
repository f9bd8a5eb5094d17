/*
 * Heater test modes, with NoTestSelected at -1, apart from On 0 and Off 1.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   public enum TestMode
   {
     NoTestSelected = -1, // 0xFFFFFFFF
     On = 0,
     Off = 1,
   }
 }
