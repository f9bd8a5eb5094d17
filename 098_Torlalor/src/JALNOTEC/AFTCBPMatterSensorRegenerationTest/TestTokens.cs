namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// A container providing access to the token values used by the language file.
   /// </summary>
   
   internal static class TestTokens
   {
      /// <summary>
      /// Tokens are kept as strings of digits, except TestStateToken, which is an int; callers must
      /// use the matching type.
      /// </summary>
      public const string TestStatus = "16827154";       //Refer language file.

      public const string TestEnable = "16827152";    //Refer language file.

      public const string TestUserSelective = "16827153";    //Refer language file.

   /// <summary>
   /// The aftc matter sensor regen
   /// </summary>
   public const string AFTCBPMatterSensorRegen = "16827155";   //Refer language file.

   public const int TestStateToken = 16788037;     //Refer language file.

   // The monitored parameters after the sensor regeneration: the test names none, so they are
   // the engine speed, exhaust temperature (DOC intake) and NOx the other tests read.
   public const string EngineSpeed = "16782467";

   public const string ExhaustTemperature = "16796087";

   public const string IntakeNOx = "16820129";
   }
}
