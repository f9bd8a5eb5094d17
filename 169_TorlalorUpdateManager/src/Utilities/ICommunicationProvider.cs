/*
 * Declares internet access: a connectivity check, proxy settings and mode, and an HTTP response
 * for a URL, optionally with an offset.
 */
using Torlalor.UpdateManager.FCL_Wrappers;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>Internet access as <see cref="CommunicationProvider"/> gives it.</summary>
    public interface ICommunicationProvider
    {
        bool ConnectedToInternet { get; }

        ProxyInfo Proxy { get; set; }

        ProxyMode ProxyMode { get; set; }

        IHttpWebResponse GetWebResponse(string url);

        IHttpWebResponse GetWebResponse(string url, int offset);
    }
}
