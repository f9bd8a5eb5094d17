using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>How a product's installation is found (CheckRegistryPath in product definitions).</summary>
    public class ProductRegInformation
    {
        public ProductRegInformation()
        {
            productRegistryPath = new List<string>();
            ProductPathKeyName = string.Empty;
            RegistryExtension = new List<string>();
            ExecutableName = string.Empty;
            ProductVersionDetection = CheckType.None;
            EnvironmentVariable = SpecialFolders.None;
            RelativeFilePath = string.Empty;
        }

        /// <summary>The registry paths (below HKEY_LOCAL_MACHINE) tried in order.</summary>
        public List<string> productRegistryPath { get; set; }

        /// <summary>The registry value that holds the product's folder.</summary>
        public string ProductPathKeyName { get; set; }

        /// <summary>Sub keys tried below each registry path.</summary>
        public List<string> RegistryExtension { get; set; }

        /// <summary>The product's executable, in the folder found.</summary>
        public string ExecutableName { get; set; }

        public CheckType ProductVersionDetection { get; set; }

        public SpecialFolders EnvironmentVariable { get; set; }

        /// <summary>The product's file below the special folder, or the folder its files are replaced in.</summary>
        public string RelativeFilePath { get; set; }
    }
}
