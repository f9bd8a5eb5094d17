using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>The executable a product runs as, so that a running product can be found and closed.</summary>
    public class ProductExecutableName
    {
        public string ProductId { get; set; }

        public string ExecutableName { get; set; }
    }

    /// <summary>The executables of the products that have updates, kept for the whole process.</summary>
    public class ProductExecutableList
    {
        private static readonly List<ProductExecutableName> names = new List<ProductExecutableName>();

        /// <summary>Records the executable of a product, replacing an earlier one for the same id.</summary>
        public void SetProductExecutableName(ProductExecutableName productExecutableName)
        {
            lock (names)
            {
                names.RemoveAll(name => name.ProductId == productExecutableName.ProductId);
                names.Add(productExecutableName);
            }
        }

        public IList<ProductExecutableName> GetProductExecutableName()
        {
            lock (names)
            {
                return new List<ProductExecutableName>(names);
            }
        }
    }
}
