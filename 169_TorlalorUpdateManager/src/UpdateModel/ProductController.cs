/*
 * Resolves a product id to the Product registered in UpdateProvider.ProductList and forwards each
 * question to it. When the id is null, empty or unregistered, each method gives a fixed fallback
 * instead: the id itself as the name, false for running and for history, success for locking,
 * nothing for unlocking, and an empty version.
 */
namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>
    /// Answers for a product by its id, through the products that <see cref="UpdateProvider"/>
    /// registered while it read the definitions.
    /// </summary>
    public static class ProductController
    {
        /// <summary>
        /// Null or empty ids and unregistered ids both give null, so every public method below has
        /// a defined answer for them.
        /// </summary>
        private static Product Find(string productId)
        {
            Product product;
            if (string.IsNullOrEmpty(productId) || !UpdateProvider.ProductList.TryGetValue(productId, out product))
            {
                return null;
            }
            return product;
        }

        public static string GetProductName(string productId)
        {
            Product product = Find(productId);
            return product == null ? productId : product.DisplayName;
        }

        public static bool CheckProductIsRunning(string productId)
        {
            Product product = Find(productId);
            return product != null && product.Running;
        }

        public static bool LockProduct(string productId)
        {
            Product product = Find(productId);
            // An unknown id reports success without locking anything; only a registered product's
            // Lock can return false.
            return product == null || product.Lock();
        }

        public static void UnlockProduct(string productId)
        {
            Find(productId)?.Unlock();
        }

        public static bool IsShowHistoryEnabled(string productId)
        {
            Product product = Find(productId);
            return product != null && product.IsShowHistoryEnabled();
        }

        public static string GetInstalledProductVersion(string productId)
        {
            Product product = Find(productId);
            return product == null ? string.Empty : product.GetInstalledVersion();
        }
    }
}
