using System;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// Checks a feature page makes on what the host hands it.
    /// </summary>
    public static class SpecialFeaturesUtils
    {
        /// <summary>
        /// Checks the help provider the host gave a page: it must implement the provider
        /// interface the page calls, and the help information the provider asks the page for
        /// must be an interface.
        /// </summary>
        public static void VerifyHelpProvider(object helpProvider, Type helpInformationInterface, Type helpProviderInterface)
        {
            if (helpProvider == null)
            {
                throw new ArgumentNullException("helpProvider");
            }
            if (!helpInformationInterface.IsInterface)
            {
                throw new ArgumentException(helpInformationInterface.Name + " is not an interface.", "helpInformationInterface");
            }
            if (!helpProviderInterface.IsInstanceOfType(helpProvider))
            {
                throw new ArgumentException(helpProvider.GetType().Name + " does not implement " + helpProviderInterface.Name + ".", "helpProvider");
            }
        }
    }
}
