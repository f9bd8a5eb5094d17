/*
 * Two operation arguments, Start and Stop, numbered 0 and 1 by default.
 */
namespace Torlalor.INSITE.HeaterControlTest
 {
   internal enum OperationInputArgument
   {
     Start,
     Stop,
   }
 }
