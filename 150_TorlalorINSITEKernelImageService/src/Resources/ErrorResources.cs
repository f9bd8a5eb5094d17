/*
 * Holds the image services' error message formats for string.Format: {0} takes the id, file path
 * or feature id, and {1} takes the reader's message or the ECU type.
 */
namespace Resources
{
    /// <summary>
    /// The image services' error messages.
    /// </summary>
    internal static class ErrorResources
    {
        public const string InvalidConnectionId = "No connection has the id {0}.";
        public const string InvalidImageServiceId = "No open image service has the id {0}.";
        public const string ImageFileNotFound = "The image file {0} does not exist.";
        public const string InvalidImageFile = "The file {0} is not an image: {1}";
        public const string UnknownFeature = "The metadata knows no feature {0} for ECU type {1}.";
    }
}
