namespace Torlalor.Insite.AddIns.EDS
{
    /// <summary>
    /// Values are string ids passed to the localized string provider; keep numbers stable.
    /// </summary>
    public enum StringIdProvider
    {
        None = 0,
        ViewBarName = 101,
        ViewBarTooltip = 102,
        ActiveWOError = 104,
        InternalError = 105,
        ServerError = 106,

        /// <summary>
        /// The view names the server error's message box text by this name.
        /// </summary>
        EDSServerInternalServerErrorMessageBoxText = ServerError
    }
}
