using System.Windows.Forms;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
   /// <summary>
   /// The presenter for the test
   /// </summary>
   public interface ITestPresenter
   {
      /// <summary>
      /// Starts the test.
      /// </summary>
      void StartTest();

      /// <summary>
      /// Stops the test.
      /// </summary>
      void StopTest();

      /// <summary>
      /// Initializes all of the services that the Test needs to present tests UI.
      /// </summary>
      /// <param name="regKeyPath">Value to access registry.</param>
      /// <param name="errorDisplayValue">Value to display error as per FW logic.</param>
      /// <param name="kernel">kernel reference.</param>
      void Init(string regKeyPath, object errorDisplayValue, object kernel);

      /// <summary>
      /// Requests the view to load the UI.  This should be the first method called.
      /// </summary>
      void LoadUIPage();

      /// <summary>
      /// Sets the test model.
      /// </summary>
      /// <param name="testModel">The test model.</param>
      void SetModel(ITestModel testModel);

      /// <summary>
      /// Called when the page is unloaded.
      /// </summary>
      void Unload();

      /// <summary>
      /// Sets the test mode selected by the user.
      /// </summary>
      /// <param name="testModeValue">The selected test mode.</param>
      void SetUserInput(TestMode testModeValue);
   }
}
