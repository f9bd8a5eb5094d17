using Torlalor.UpdateManager.UpdateModel.Xml;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// One language entry of a product definition: where the product's update file is found and
    /// how its installation is detected.
    /// </summary>
    public class ProductXmlDefinition : UpdateXmlDefinition
    {
        public ProductXmlDefinition()
        {
            InstalledVerInformation = new InstalledVersionsInFormation();
        }

        public InstalledVersionsInFormation InstalledVerInformation { get; set; }

        /// <summary>Whether the product's installation history can be shown.</summary>
        public bool ShowHistory { get; set; }
    }
}
