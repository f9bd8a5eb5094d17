namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors of the update model: finding, reading and checking update definitions and products.
    /// The numbers are the keys of their texts in UpdateErrorCodeStrings.
    /// </summary>
    public enum ModelErrors
    {
        NotConnectedToInternet = 1001,
        RetrieveAvailableUpdatesError = 1002,
        ErrorParsingUpdatesFromXml = 1003,
        IOExceptionOccurred = 1004,
        ProductXMLDownloadFailed = 1005,
        ParserExceptionOccurred = 1006,
        ProductServerNotFound = 1007,
        CDIsNotFound = 1008,
        ProductFileNotFound = 1009,
        ErrorWhileDecryptingXmlFile = 1010,
        DefinitionXmlSignatureNotFound = 1011,
        XmlSignatureNotFound = 1012,
        DefinitionXMLSignatureValidationFailed = 1013,
        XMLSignatureValidationFailed = 1014,
        ErrorReadingVersion = 1015,
        ErrorCreatingMutex = 1016,
        ParsingINSITEVersionError = 1017,
        ErrorCreatingWebResponse = 1018,
        ConnectionToUpdateServerNotFound = 1019,
        ProxyDeniedRequest = 1020,
        ProxyAuthenticationRequired = 1021,
        WebsiteDownOrUnreachable = 1022,
        FileNotFound = 1023
    }
}
