namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// Raised with an error of the SCD test for the page's error grid.
    /// </summary>
    public delegate void SCDTestErrorEventHandler(AftertreatmentSCDTestString errorEntry);

    /// <summary>
    /// A text of the SCD test: the name of its resource and the text made from it.
    /// </summary>
    public class AftertreatmentSCDTestString
    {
        public AftertreatmentSCDTestString(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
