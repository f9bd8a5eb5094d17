namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// Shared numeric constants for the test; the column indexes address name, value and units
   /// columns in that order.
   /// </summary>
   internal static class TestConstants
   {
      #region Data Rates and Update Rates

      /// <summary>
      /// The rate at which the test wants Monitor updates.
      /// </summary>
      public const int MonitorUpdateRate = 0;

      /// <summary>
      /// The polling rate in which the test would like to poll for updates.
      /// </summary>
      public const int MonitorPollingRate = 0;

      #endregion

      #region Error Codes
      
      /// <summary>
      /// Indicates that an operation has successfully completed.
      /// </summary>
      public const int OperationSuccess = 0;
    /// <summary>
    /// The invalid state
    /// </summary>
    public const int InvalidApplicationState = 65533;
      #endregion

      #region Test Events

      /// <summary>
      /// The operation ID corresponding to the test event.
      /// </summary>
      public const int OperationID = 161;

    /// <summary>
    /// The name column index
    /// </summary>
    public const int NameColumnIndex = 0;

      /// <summary>
      /// The Value column index
      /// </summary>
      public const int ValueColumnIndex = 1;

      /// <summary>
      /// The Units column index
      /// </summary>
      public const int UnitsColumnIndex = 2;

      /// <summary>
      /// The rOW of monitor paramater1
      /// </summary>
      public const int RoWOfMonitorParamater1 = 1;
      #endregion


   }
}
