namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The result of an operation of the test: its code and what the page says of it (empty: no
    /// error to show).
    /// </summary>
    public class RunOperationEventError
    {
        public RunOperationEventError(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; private set; }

        public string Description { get; private set; }
    }
}
