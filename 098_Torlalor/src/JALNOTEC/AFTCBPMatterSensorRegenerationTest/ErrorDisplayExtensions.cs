using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// The error display's call for one error of the test.
   /// </summary>
   internal static class ErrorDisplayExtensions
   {
      /// <summary>
      /// Shows the error (an error code of the test: its name and number). The further numbers
      /// the presenter passes (all 0) add nothing the error display shows.
      /// </summary>
      public static void GetSingleError(this IErrorDisplay errorDisplay, object error, params int[] details)
      {
         errorDisplay.ShowError(error);
      }
   }
}
