namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// An error of the test: how it is shown and the text it shows.
    /// </summary>
    public class TestError
    {
        public TestError(ErrorType errorType, StringTokens errorID)
            : this(errorType, errorID, QuitOnDisplayDialogue.No)
        {
        }

        public TestError(ErrorType errorType, StringTokens errorID, QuitOnDisplayDialogue quitOnDisplay)
        {
            this.ErrorType = errorType;
            this.ErrorID = errorID;
            this.QuitOnDisplay = quitOnDisplay;
        }

        public ErrorType ErrorType { get; private set; }

        /// <summary>
        /// The text of the error.
        /// </summary>
        public StringTokens ErrorID { get; private set; }

        public QuitOnDisplayDialogue QuitOnDisplay { get; private set; }
    }
}
