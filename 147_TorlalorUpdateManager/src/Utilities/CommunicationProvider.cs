using System;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;

using Torlalor.UpdateManager.FCL_Wrappers;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Unmanaged;

namespace Torlalor.UpdateManager.Utilities
    {
    /// <summary>
    /// Provides web responses from the Internet, honoring the configured proxy settings.
    /// </summary>
    public class CommunicationProvider: ICommunicationProvider
        {
        static CommunicationProvider()
            {
            //WARN: Highly dependent on a service point manager on the entire process.
            ServicePointManager.DefaultConnectionLimit = 10;
            }

        static ProxyInfo proxy = new ProxyInfo(String.Empty, String.Empty, Cryption.Crypt(String.Empty, 15), -1);
        static ProxyMode proxyMode = ProxyMode.NoProxy;
        static Object syncRoot = new Object();

        /// <summary>
        /// Gets a value that tells us if we are connected to the internet.
        /// </summary>
        public static bool ConnectedToInternet
            {
            get
                {
                //Only returns true if the actual computer is connected to the internet.
                int iFlags;
                return DllImports.InternetGetConnectedState(out iFlags
                    , 0
                    );
                }
            }

        /// <summary>
        /// The proxy info used when needed to get content from the Internet.
        /// </summary>
        public static ProxyInfo Proxy
            {
            get
                {
                lock (syncRoot)
                    {
                    return proxy;
                    }
                }
            set
                {
                lock (syncRoot)
                    {
                    proxy = value;
                    }
                }
            }

        /// <summary>
        /// The proxy option in use when attempting to get a response from the Internet.
        /// </summary>
        public static ProxyMode ProxyMode
            {
            get
                {
                lock (syncRoot)
                    {
                    return proxyMode;
                    }
                }
            set
                {
                lock (syncRoot)
                    {
                    proxyMode = value;
                    }
                }
            }

        /// <summary>
        /// Gets a web response with the specified url.
        /// </summary>
        /// <param name="url">The url of the request.</param>
        public static HttpWebResponse GetWebResponse(String url)
            {
            //Calls the overloaded method.
            return GetWebResponse(url
                , 0
                );
            }

        /// <summary>
        /// Gets a web response with the specified url.
        /// </summary>
        /// <param name="url">The url of the request.</param>
        /// <param name="offset"># of bytes into file to begin reading.</param>
        public static HttpWebResponse GetWebResponse(String url
            , Int32 offset
            )
            {
            // InternetExplorer seems suspect of the first failure of the underlying apis to download
            //   so we are going to do likewise.

            //Check to see if we are connected to the Internet.
            if(!ConnectedToInternet && !CanPingHost(url))
                {
                Logger.DefaultInstance.TryLog(null
                    , LogMessages.GetLogMessage(Strings.CheckInternetAvailableWarningText)
                    );

                //UM_RETRIEVE_NOINTERNET

                //Throw an excption.
                throw new Errors.ErrorException(Errors.ModelErrors.RetrieveAvailableUpdatesError);
                }

            HttpWebRequest WebRequest = null;
            HttpWebResponse WebResponse = null;

            try
                {
                const int MAX_TRY = 3;
                for(int iTry = 1; iTry <= MAX_TRY; iTry++)
                    {
                    bool fNeedRetry = false;
                    try
                        {
                        Logger.DefaultInstance.TryLog(null
                            , LogMessages.GetLogMessage(Strings.AttemptWebResponseText) + offset + "\n" + url
                            );

                        //Create the webrequest.
                        WebRequest = (HttpWebRequest)HttpWebRequest.Create(url);

                        //Do we need to start downloading the current file from the point
                        //of the supplied offset value?
                        if(offset != 0)
                            {
                            //Add the range of the cached file to the web request
                            //to indicate to the server we only want the parts
                            //that were not already downloaded.
                            WebRequest.AddRange(offset);
                            }

                        //Declare a scoped variable for the web proxy.
                        IWebProxy WebProxy = null;

                        //Store the proxy mode in a local variable for optimization.
                        ProxyMode ProxyMode = CommunicationProvider.ProxyMode;

                        //Determine whehter proxy settings need to be set at all.
                        switch(ProxyMode)
                            {
                            case ProxyMode.NoProxy:
                                //Set the WebProxy to null which indicates no proxy usage.
                                WebProxy = null;
                                break;
                            case ProxyMode.SystemDefaults:
                                //Retrieve the system default settings and assign
                                //them to the webproxy field for later usage.
                                WebProxy = System.Net.WebRequest.DefaultWebProxy;
                                break;
                            case ProxyMode.ManualSettings:
                                //After having tried using the HTTP prefix and noticing it
                                //didn't work with our settings dialogs, I figured instead
                                //we should attempt removing it for internal use.
                                //We still assume that the user is entering the info correctly
                                //at this time.
                                //http://msdn.microsoft.com/en-us/library/system.net.webproxy.aspx

                                //Strip off the http:// or https:// that the user might have entered
                                //and also include a WebProxy object to the webrequest.
                                String MyProxyAddress = String.Empty;
                                if(Proxy.Address.StartsWith(Strings.HTTPProtocolHeader))
                                    {
                                    MyProxyAddress = Proxy.Address.Remove(0
                                        , Strings.HTTPProtocolHeader.Length
                                        );
                                    }
                                else if(Proxy.Address.StartsWith(Strings.HTTPSProtocolHeader))
                                    {
                                    MyProxyAddress = Proxy.Address.Remove(0
                                        , Strings.HTTPSProtocolHeader.Length
                                        );
                                    }
                                else
                                    MyProxyAddress = Proxy.Address;

                                //See if the user specified a port.
                                if(Proxy.Port == ProxyInfo.NoPortDefined)
                                    {
                                    WebProxy = new WebProxy(MyProxyAddress);
                                    }
                                else
                                    {
                                    WebProxy = new WebProxy(MyProxyAddress
                                        , Proxy.Port
                                        );
                                    }

                                break;
                            }

                        if(ProxyMode != ProxyMode.NoProxy)
                            {
                            //See if we need to provide credentials for the request.
                            if((ProxyMode == ProxyMode.ManualSettings) || !String.IsNullOrEmpty(Proxy.Username))
                                {
                                //Get the user name.
                                String userName = GetUserName(Proxy.Username);

                                //Get the domain.
                                String domain = GetDomain(Proxy.Username);

                                if(!String.IsNullOrEmpty(domain))
                                    {
                                    WebProxy.Credentials = new NetworkCredential(userName, Cryption.Crypt(Proxy.Password, 15), domain);
                                    }
                                else
                                    if(!String.IsNullOrEmpty(Proxy.Password))
                                        {
                                        WebProxy.Credentials = new NetworkCredential(userName, Cryption.Crypt(Proxy.Password, 15));
                                        }
                                }
                            else
                                {
                                WebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                                }
                            }

                        //Assign the web proxy.
                        WebRequest.Proxy = WebProxy;

                        //Set the policy to override all proxy caching...
                        WebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.Reload);

                        //Set the timeout to 5 minutes instead to the default 100 seconds.
                        WebRequest.ReadWriteTimeout = 300000;
                        WebRequest.Timeout = 300000;

                        //Get the webresponse from the request.
                        WebResponse = (HttpWebResponse)WebRequest.GetResponse();
                        }
                    catch(Exception eTryAttempt)
                        {
                        //We need to retry.
                        fNeedRetry=true; 

                        Logger.DefaultInstance.TryLog(null
                            , LogMessages.GetLogMessage(Strings.FailedRetrySignalText) + iTry
                            );
                        Logger.DefaultInstance.TryLog(null
                            , eTryAttempt
                            );

                        //If the exception was because we had a bad URI or a problem
                        //making a connection we should fail early.
                        if(eTryAttempt is UriFormatException
                            || eTryAttempt is WebException
                            )
                            {
                            //Internal clean up operation.
                            if(WebResponse != null)
                                WebResponse.Close();

                            //Rethrow the error.
                            throw;
                            }
                        else
                            {
                            //Don't report the exception until the last retry was made.
                            if(iTry == MAX_TRY)
                                {
                                throw;
                                }
                            else
                                {
                                //Otherwise close the connection and retry.
                                if(WebResponse != null)
                                    WebResponse.Close();
                                }
                            }
                        }

                    if(!fNeedRetry)
                        break;

                    }
                }
            catch(WebException eWeb)
                {
                //Internal cleanup.
                if(WebResponse != null)
                    WebResponse.Close();

                // According to http://msdn.microsoft.com/en-us/library/ms241318.aspx
                // the only way to determine why a proxy failed is by letting it continue.
                // So first we create the web response and see the StatusCode.

                // Then based on the error we send the proper error code.

                //Check the status of the exception.
                if(eWeb.Status == WebExceptionStatus.RequestProhibitedByProxy)
                    {
                    Logger.DefaultInstance.TryLog(null
                        , LogMessages.GetLogMessage(Strings.CheckSettingsRequestDeniedByProxyText)
                        );
                    Logger.DefaultInstance.TryLog(null
                        , eWeb
                        );
                    //UM_RETRIEVE_NOINTERNET

                    //Throw an exception.
                    throw new Errors.WebErrorException(Errors.ModelErrors.ProxyDeniedRequest, eWeb);
                    }
                else
                    if(eWeb.Status == WebExceptionStatus.ProxyNameResolutionFailure)
                        {
                        Logger.DefaultInstance.TryLog(null
                            , LogMessages.GetLogMessage(Strings.CheckProxySettingsAddressText)
                            );
                        Logger.DefaultInstance.TryLog(null
                            , eWeb
                            );
                        //UM_RETRIEVE_NOINTERNET

                        //Throw an exception.
                        throw new Errors.WebErrorException
                            (Errors.ModelErrors.ConnectionToUpdateServerNotFound
                            , eWeb
                            );
                        }
                    else
                        if(eWeb.Status == WebExceptionStatus.NameResolutionFailure)
                            {
                            //If the error states there was a problem connecting to a proxy then
                            //we should check the proxy settingsm otherwise we should inform the
                            //user they don't have the internet.
                            if(!String.IsNullOrEmpty(Proxy.Address) && eWeb.Message.Contains(Proxy.Address))
                                {
                                Logger.DefaultInstance.TryLog(null
                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationErrorConnectingProxyText)
                                    );
                                Logger.DefaultInstance.TryLog(null
                                    , eWeb
                                    );
                                //UM_RETRIEVE_NOINTERNET

                                //Throw an exception...
                                throw new Errors.WebErrorException
                                    (Errors.ModelErrors.ConnectionToUpdateServerNotFound
                                    , eWeb
                                    );
                                }
                            else
                                {
                                Logger.DefaultInstance.TryLog(null
                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationInternetErrorText)
                                    );
                                Logger.DefaultInstance.TryLog(null
                                    , eWeb
                                    );
                                //UM_RETRIEVE_NOINTERNET
                                throw new Errors.WebErrorException
                                    (Errors.ModelErrors.ErrorCreatingWebResponse
                                    , eWeb
                                    );
                                }
                            }
                        else
                            if(eWeb.Status == WebExceptionStatus.Timeout)
                                {
                                //Log any messages.
                                Logger.DefaultInstance.TryLog(null
                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationTimeoutExceptedText)
                                    );
                                Logger.DefaultInstance.TryLog(null
                                    , eWeb
                                    );
                                //UM_RETRIEVE_NOINTERNET

                                //Throw the exception...
                                throw new Errors.WebErrorException
                                    (Errors.ModelErrors.WebsiteDownOrUnreachable
                                    , eWeb
                                    );
                                }
                            else
                                if(eWeb.Status == WebExceptionStatus.ConnectFailure)
                                    {
                                    //Log any messages.
                                    Logger.DefaultInstance.TryLog(null
                                        , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationUnableConnectServerAddressText)
                                        );
                                    Logger.DefaultInstance.TryLog(null
                                        , eWeb
                                        );
                                    //UM_RETRIEVE_NOINTERNET

                                    //Throw the exception...
                                    throw new Errors.WebErrorException
                                        (Errors.ModelErrors.WebsiteDownOrUnreachable
                                        , eWeb
                                        );
                                    }
                                else
                                    {
                                    //Ok, if no other special cases happened, but there IS a WebResponse. we shoud check
                                    //it to determine the rootcause.
                                    if(eWeb.Response != null)
                                        {
                                        HttpStatusCode statusCode = ((HttpWebResponse)eWeb.Response).StatusCode;
                                        eWeb.Response.Close();
                                        switch(statusCode)
                                            {
                                            case HttpStatusCode.NotFound:
                                                //Log any messages.
                                                Logger.DefaultInstance.TryLog(null
                                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationSPecifiedFileIsNotFoundText)
                                                    );
                                                Logger.DefaultInstance.TryLog(null
                                                    , eWeb
                                                    );
                                                //UM_RETRIEVE_NOINTERNET

                                                //Throw the exception...
                                                throw new Errors.WebErrorException
                                                    (Errors.ModelErrors.FileNotFound
                                                    , eWeb
                                                    );
                                            case HttpStatusCode.ProxyAuthenticationRequired:
                                                //Log any messages.
                                                Logger.DefaultInstance.TryLog(null
                                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationInvalidProxyCredentialsText)
                                                    );
                                                Logger.DefaultInstance.TryLog(null
                                                    , eWeb
                                                    );
                                                //UM_RETRIEVE_NOINTERNET

                                                //Throw the exception...
                                                throw new Errors.WebErrorException
                                                    (Errors.ModelErrors.ProxyAuthenticationRequired
                                                    , eWeb
                                                    );
                                            default:
                                                //Log any messages.
                                                Logger.DefaultInstance.TryLog(null
                                                    , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationGeneralErrorHttpWebResponseText)
                                                    );
                                                Logger.DefaultInstance.TryLog(null
                                                    , eWeb
                                                    );
                                                //UM_RETRIEVE_NOINTERNET

                                                //Throw the exception...
                                                throw new Errors.WebErrorException
                                                    (Errors.ModelErrors.ErrorCreatingWebResponse
                                                    , eWeb
                                                    );
                                            }
                                        }
                                    else
                                        {
                                        //Log any messages.
                                        Logger.DefaultInstance.TryLog(null
                                            , LogMessages.GetLogMessage(Strings.CheckSettingsCommunicationGeneralErrorText)
                                            );
                                        Logger.DefaultInstance.TryLog(null
                                            , eWeb
                                            );
                                        //UM_RETRIEVE_NOINTERNET

                                        //Throw the exception...
                                        throw new Errors.WebErrorException
                                            (Errors.ModelErrors.ErrorCreatingWebResponse
                                            , eWeb
                                            );
                                        }
                                    }
                }
            catch(Errors.ErrorException eUM)
                {
                //Cleanup...
                if(WebResponse != null)
                    WebResponse.Close();

                //Log any error message.
                Logger.DefaultInstance.TryLog(null
                    , LogMessages.GetLogMessage(Strings.UpdateManagerErrorText)
                    );
                Logger.DefaultInstance.TryLog(null
                    , eUM
                    );

                //Rethrow the exception.
                throw;
                }
            catch(Exception e)
                {
                //Clean up...
                if(WebResponse != null)
                    WebResponse.Close();

                //Log any error message.
                Logger.DefaultInstance.TryLog(null
                    , LogMessages.GetLogMessage(Strings.GenericGetWebResponseText)
                    );
                Logger.DefaultInstance.TryLog(null
                    , e
                    );

                //Throw the new exception...
                throw new Errors.ErrorException(Errors.ModelErrors.ErrorCreatingWebResponse, e);
                }

            //Return the webresponse.
            return WebResponse;
            }

        /// <summary>
        /// Evaluates a string in the format of domain\user, and returns the user part.
        /// </summary>
        private static String GetUserName(String name)
            {
            String[] strtemp = name.Split('\\');
            return strtemp[strtemp.Length - 1];
            }

        /// <summary>
        /// Evaluates a string in the format of domain\user, and returns the domain part.
        /// </summary>
        private static String GetDomain(String name)
            {
            String[] strtemp = name.Split('\\');

            if(strtemp.Length == 1)
                return String.Empty;
            else
                if(strtemp.Length == 2)
                    return strtemp[0];
                else
                    if(strtemp.Length > 2)
                        {
                        String domain = strtemp[0];
                        for(int index = 1; index < (strtemp.Length - 1); ++index)
                            domain = domain + @"\" + strtemp[index];

                        return domain;
                        }

            return String.Empty;
            }

        #region ICommunicationProvider Members

        bool ICommunicationProvider.ConnectedToInternet
            {
            get
                {
                return ConnectedToInternet;
                }
            }

        ProxyInfo ICommunicationProvider.Proxy
            {
            get
                {
                return Proxy;
                }
            set
                {
                Proxy = value;
                }
            }

        ProxyMode ICommunicationProvider.ProxyMode
            {
            get
                {
                return ProxyMode;
                }
            set
                {
                ProxyMode = value;
                }
            }

        IHttpWebResponse ICommunicationProvider.GetWebResponse(String url)
            {
            return new HttpWebResponseWrapper(GetWebResponse(url));
            }

        IHttpWebResponse ICommunicationProvider.GetWebResponse(String url, Int32 offset)
            {
            return new HttpWebResponseWrapper(GetWebResponse(url, offset));
            }

        #endregion

        private static bool CanPingHost(String url)
            {
            var isConnected = false;

            var filesServerUri = new Uri(url);
            var hostNameToCheckConnectivity = String.Format(CultureInfo.InvariantCulture, "{0}", filesServerUri.Host);

            var ping = new Ping();
            try
                {
                var reply = ping.Send(hostNameToCheckConnectivity, 10000);
                if(reply.Status == IPStatus.Success)
                    {
                    isConnected = true;
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("CheckValidInternetConnection: " + isConnected.ToString()));
                    }
                }
            catch(PingException pEx)
                {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Ping Exception Occurred"));
                Logger.DefaultInstance.TryLog(null, pEx.InnerException.ToString());
                }
            catch(Exception ex)
                {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Exception Occurred"));
                Logger.DefaultInstance.TryLog(null, ex.ToString());
                }
            finally
                {
                ping.Dispose();
                }

            return isConnected;
            }
        }
    }
