namespace Torlalor.INSITE.CNL.Errors
{
    /// <summary>
    /// Shows the errors of an add-in to the user. The host hands one to each page it opens (the
    /// error display argument of its Init); the add-in's presenter casts it and reports through it.
    /// </summary>
    public interface IErrorDisplay
    {
        /// <summary>
        /// Shows a message under a title.
        /// </summary>
        void Show(string message, string title);

        /// <summary>
        /// Shows an error: a message text, an exception, or an add-in's error object or code.
        /// </summary>
        void ShowError(object error);

        /// <summary>
        /// Removes the errors shown so far.
        /// </summary>
        void Clear();
    }
}
