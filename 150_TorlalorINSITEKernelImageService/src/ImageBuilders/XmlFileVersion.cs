namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.ImageBuilders
{
    /// <summary>
    /// The kind of image file a builder writes; its number goes into the file's Version element.
    /// </summary>
    internal enum XmlFileVersion
    {
        /// <summary>An image of a pre-GTIS4.5 ECU.</summary>
        PreGTIS45Detect
    }
}
