namespace StringPairs
{
    /// <summary>
    /// Two strings that belong together.
    /// </summary>
    public class StringPair
    {
        public StringPair(string first, string second)
        {
            First = first;
            Second = second;
        }

        public string First { get; set; }

        public string Second { get; set; }
    }
}
