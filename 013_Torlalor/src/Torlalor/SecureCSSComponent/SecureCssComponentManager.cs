/*
 * Returns a new CssServerCommunicator on each call, typed as the ICssServerCommunicationHelper
 * interface.
 */
namespace Torlalor.SecureCSSComponent
{
    public static class SecureCssComponentManager
    {
        public static ICssServerCommunicationHelper GetCssServerCommunicationHelper()
        {
            return new CssServerClient.CssServerCommunicator();
        }
    }
}
