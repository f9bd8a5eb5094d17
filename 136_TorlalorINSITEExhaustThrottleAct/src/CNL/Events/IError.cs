namespace Torlalor.CNL.Events
{
    /// <summary>
    /// An error of a request to the ECM: its code and what happened.
    /// </summary>
    public interface IError
    {
        int Code { get; }

        string Message { get; }
    }
}
