using System.Reflection;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>Facts about the running program.</summary>
    public static class ApplicationInfo
    {
        /// <summary>The product name of the running program: its AssemblyProduct, else its assembly name.</summary>
        public static string ProductName
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                AssemblyProductAttribute product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
                return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : assembly.GetName().Name;
            }
        }
    }
}
