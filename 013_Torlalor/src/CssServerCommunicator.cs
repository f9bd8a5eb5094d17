/*
 * Sends sign-in, acknowledgement and data requests as JSON over HTTP to URLs read from an XML
 * config file, and keeps the last parsed reply. The constructor loads the config, and each public
 * send first runs EnsureConnectedAsync: it fails with a config error if nothing loaded, otherwise
 * it posts the credentials to the authentication URL. Only after that POST succeeds does the real
 * message go out on its own HttpClient. Every successful reply, the sign-in reply included,
 * overwrites serverResponse, so a send that fails after sign-in leaves the sign-in reply there.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using System.Xml.Serialization;
using Torlalor.SecureCSSComponent;
using Torlalor.SecureCSSComponent.Serializers;
using Torlalor.SecureCSSComponent.Helper;
using System.Runtime.Serialization.Json;using System.Diagnostics;namespace CssServerClient
{
	internal class CssServerCommunicator : ICssServerCommunicationHelper
	{
		/// <summary>
		/// serverConfig stays null when the config file is absent, and authorizationToken is only
		/// set together with it; serverResponse is shared by every send.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]private CSSResponseData serverResponse;[DebuggerBrowsable(DebuggerBrowsableState.Never)]private CSSServerConfigData serverConfig;[DebuggerBrowsable(DebuggerBrowsableState.Never)]private CSSAuthorizationToken authorizationToken;public CssServerCommunicator()
		{
			Initialize();
		}

		/// <summary>
		/// Builds a fresh token from the stored credentials and posts it as JSON. A non-success
		/// status becomes ErrorRetrievingAuthToken, while exceptions from PostAsync are not caught
		/// and reach the caller.
		/// </summary>
		private async Task<ErrorCode> ConnectToServerAsync()
		{
			HttpClientHandler handler = CreateHttpClientHandler();
			// Passing true means disposing the client also disposes the handler.
			using (HttpClient httpClient = new HttpClient(handler, true))
			{
				string token = GetAuthTokenUri();
				CSSAuthorizationToken payload = new CSSAuthorizationToken
				{
					Apikey = authorizationToken.Apikey,
					Password = authorizationToken.Password,
					Username = authorizationToken.Username,
					ACCSID = authorizationToken.ACCSID
				};
				string json;
				using (MemoryStream stream = new MemoryStream())
				{
					new DataContractJsonSerializer(typeof(CSSAuthorizationToken)).WriteObject(stream, payload);
					// The serializer writes UTF-8 bytes, which are decoded back to a string
					// because StringContent takes text.
					json = Encoding.UTF8.GetString(stream.ToArray());
				}
				HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
				HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(token, content);
				if (!httpResponseMessage.IsSuccessStatusCode)
				{
					return ErrorCode.ErrorRetrievingAuthToken;
				}
				ParseServerResponse(await httpResponseMessage.Content.ReadAsStringAsync());
				return ErrorCode.ErrorSuccess;
			}
		}

		private string GetAuthTokenUri()
		{
			// Null without a config, but callers reach this only after EnsureConnectedAsync has
			// checked serverConfig.
			return serverConfig?.CSSAuthenticationUrl;
		}

		private HttpClientHandler CreateHttpClientHandler()
		{
			return new HttpClientHandler();
		}

		private string GetSerialNumber()
		{
			return serverConfig?.SerialNumber;
		}

		/// <summary>
		/// Loads the server settings from CSSServerConfig.xml beside this assembly and takes the
		/// sign-in credentials from them. Without the file the settings stay null.
		/// </summary>
		private void Initialize()
		{
			// The file is looked up next to the loaded assembly, not in the working directory.
			string file = Path.Combine(Path.GetDirectoryName(typeof(CssServerCommunicator).Assembly.Location), "CSSServerConfig.xml");
			if (!File.Exists(file))
			{
				return;
			}
			using (FileStream stream = File.OpenRead(file))
			{
				// Malformed XML makes Deserialize throw, and the exception leaves the constructor.
				serverConfig = (CSSServerConfigData)new XmlSerializer(typeof(CSSServerConfigData)).Deserialize(stream);
			}
			// Config fields are renamed here: ConsumerKey becomes Apikey and Token becomes ACCSID.
			authorizationToken = new CSSAuthorizationToken
			{
				Apikey = serverConfig.ConsumerKey,
				Username = serverConfig.UserName,
				Password = serverConfig.Password,
				ACCSID = serverConfig.Token
			};
		}

		/// <summary>
		/// Nothing is cached, so each public send costs two POSTs, one for sign-in and one for the
		/// message.
		/// </summary>
		private async Task<ErrorCode> EnsureConnectedAsync()
		{
			if (serverConfig == null)
			{
				return ErrorCode.ErrorLoadingConfigInfo;
			}
			return await ConnectToServerAsync();
		}

		private bool IsEmpty(string text)
		{
			// Whitespace-only text counts as empty.
			return string.IsNullOrWhiteSpace(text);
		}
		
		private bool AreEqual(string first, string second)
		{
			return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
		}

		private string GetServiceUri()
		{
			return serverConfig?.CSSDataRequestUrl;
		}
		
		private string ToUpperText(string text)
		{
			return text.ToUpper();
		}

		/// <summary>
		/// An empty or whitespace body sets serverResponse to null instead of keeping the earlier
		/// reply; a body that is not valid JSON for CSSResponseData makes ReadObject throw.
		/// </summary>
		private void ParseServerResponse(string responseText)
		{
			if (IsEmpty(responseText))
			{
				serverResponse = null;
				return;
			}
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(responseText)))
			{
				serverResponse = (CSSResponseData)new DataContractJsonSerializer(typeof(CSSResponseData)).ReadObject(stream);
			}
		}
		
		/// <summary>
		/// If sign-in fails, its error code is returned and no acknowledgement is posted; the
		/// serial number comes from the config.
		/// </summary>
		public async Task<ErrorCode> SendACKToCSSServer(string cssJobOrderId, CSSRequestAcknowledgeCode cssRequestAckCode, string CSSSessionId)
		{
			ErrorCode errorCode = await EnsureConnectedAsync();
			if (errorCode != ErrorCode.ErrorSuccess)
			{
				return errorCode;
			}
			HttpClientHandler handler = CreateHttpClientHandler();
			using (HttpClient httpClient = new HttpClient(handler, true))
			{
				CSSRequestAckData message = new CSSRequestAckData
				{
					SerialNumber = GetSerialNumber(),
					CSSRequestAckCode = cssRequestAckCode,
					CSSSessionId = CSSSessionId,
					CSSJobOrderID = cssJobOrderId
				};
				string json;
				using (MemoryStream stream = new MemoryStream())
				{
					new DataContractJsonSerializer(typeof(CSSRequestAckData)).WriteObject(stream, message);
					json = Encoding.UTF8.GetString(stream.ToArray());
				}
				HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
				HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(serverConfig?.CSSRequestAckUrl, content);
				if (!httpResponseMessage.IsSuccessStatusCode)
				{
					return ErrorCode.ErrorSendingAck;
				}
				ParseServerResponse(await httpResponseMessage.Content.ReadAsStringAsync());
				return ErrorCode.ErrorSuccess;
			}
		}

		/// <summary>
		/// jsonData is posted unchanged, so the caller must supply the finished JSON body.
		/// </summary>
		public async Task<ErrorCode> SendDataToCSSServer(string cssJobOrderId, string jsonData)
		{
			ErrorCode errorCode = await EnsureConnectedAsync();
			if (errorCode != ErrorCode.ErrorSuccess)
			{
				return errorCode;
			}
			HttpClientHandler handler = CreateHttpClientHandler();
			using (HttpClient httpClient = new HttpClient(handler, true))
			{
				HttpContent content = new StringContent(jsonData, Encoding.UTF8, "application/json");
				HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(GetServiceUri(), content);
				if (!httpResponseMessage.IsSuccessStatusCode)
				{
					return ErrorCode.ErrorSendingData;
				}
				ParseServerResponse(await httpResponseMessage.Content.ReadAsStringAsync());
				return ErrorCode.ErrorSuccess;
			}
		}
		
		/// <summary>
		/// Null before any successful POST or after one whose body was empty.
		/// </summary>
		public CSSResponseData GetServerResponse()
		{
			return serverResponse;
		}
	}
}
