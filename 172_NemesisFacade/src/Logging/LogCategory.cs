namespace NemesisCommunicationsFacade.Logging
{
    /// <summary>
    /// Categories of the communication layer's trace messages; each names one place in the code
    /// (the entry or the end of a request's processing).
    /// </summary>
    public enum LogCategory
    {
        W4914 = 4914,
        W4915 = 4915,
        W4919 = 4919,
        W4932 = 4932,
        W4933 = 4933,
        W4934 = 4934,
        W4936 = 4936,
        W4937 = 4937,
        W4938 = 4938,
        W4939 = 4939,
        W4940 = 4940
    }
}
