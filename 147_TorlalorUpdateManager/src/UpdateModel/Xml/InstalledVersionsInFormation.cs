using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>How a product is found installed and found running.</summary>
    public class InstalledVersionsInFormation
    {
        public InstalledVersionsInFormation()
        {
            productRegInfo = new ProductRegInformation();
            ProgramRunningIdentifier = new List<string>();
        }

        public ProductRegInformation productRegInfo { get; set; }

        /// <summary>The names of the mutexes the running product holds.</summary>
        public List<string> ProgramRunningIdentifier { get; set; }
    }
}
