namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// One language entry of a product in the update definitions: where its product definitions
    /// (or, for a product definition, its update file) are found.
    /// </summary>
    public class UpdateXmlDefinition
    {
        public ProductTypes Products { get; set; }

        public string ProductName { get; set; }

        public string ProductID { get; set; }

        /// <summary>Whether a failure to read the product is reported to the user.</summary>
        public bool ShowError { get; set; }

        /// <summary>The language code the entry is for, or All.</summary>
        public string Language { get; set; }

        /// <summary>The address or relative path of the file the entry points to.</summary>
        public string Location { get; set; }
    }
}
