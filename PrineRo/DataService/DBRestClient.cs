/*
 * Sends HTTP requests and turns the replies into typed results. Each public verb method builds a
 * message through PrepareRequest or PrepareRequestwithtoken, which serialize the payload, derive a
 * hash-based token from it, append that token to the URL and encrypt the body. The message is then
 * sent on a fresh HttpClient with a 20-second timeout. Replies pass through HandleIfErrorResponse,
 * which by default throws for codes outside 200–399, and come back as raw text when T is string or
 * are otherwise deserialized from JSON. The three post methods replace empty bodies and
 * HttpRequestException with fixed fallback JSON (ResponseCode 100), and the withtoken posts also
 * decrypt the reply when FinUPIData.IsEncryptionEnable is set.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using PrineRo.Interface;
using PrineRo.Model.PublicService.Response;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace PrineRo.DataService
{
    /// <summary>
    /// Shared through Instance, but the public constructor still allows separate instances, each
    /// with its own authToken.
    /// </summary>
    public sealed class DBRestClient : IRestClient
    {
		private static readonly DBRestClient instance = new DBRestClient();

		/// <summary>
		/// A status below 200 or at or above 400 throws RestClientException carrying the status and
		/// the raw body; 3xx codes pass silently.
		/// </summary>
		private readonly Action<HttpStatusCode, string> _defaultErrorHandler = (statusCode, body) =>
		{
			if (statusCode < HttpStatusCode.OK || statusCode >= HttpStatusCode.BadRequest)
			{
				throw new RestClientException(statusCode, body);
			}
		};

		/// <summary>
		/// Sent as the authToken header whenever it is not Guid.Empty; a verb method called with
		/// useAuthToken clears it once the reply passes the error check.
		/// </summary>
		private Guid authToken;

		/// <summary>
		/// An explicit static constructor keeps the type from being marked beforefieldinit, so the
		/// singleton is created on first use of the class.
		/// </summary>
		static DBRestClient()
		{
		}

		public DBRestClient()
		{
		}

		public static DBRestClient Instance
		{
			get
			{
				return instance;
			}
		}
		/// <summary>
		/// Creates a new HttpClient for every request, optionally over the given handler. A send
		/// that exceeds the 20-second timeout throws, and RequestAsync catches that.
		/// </summary>
		private HttpClient GetClient(HttpClientHandler handler = null)
		{
			var client = handler == null ? new HttpClient() : new HttpClient(handler);
			client.Timeout = TimeSpan.FromSeconds(20.0);
			return client;
		}

		#region Requests
		/// <summary>
		/// Builds and sends one request, adding the authToken header if it is set. Any exception
		/// from preparation or sending is swallowed and replaced by a synthetic 408 RequestTimeout
		/// reply; this includes a malformed URL or a timeout. The default error handler then turns
		/// that 408 into a RestClientException in the caller.
		/// </summary>
		private async Task<HttpResponseMessage> RequestAsync(HttpMethod method, string url, object payload = null)
		{
			try
			{
				var message = PrepareRequest(method, url, payload);			
				if (authToken != default(Guid))
				{
					message.Headers.Add("authToken", authToken.ToString());
				}
				return await GetClient().SendAsync(message, HttpCompletionOption.ResponseContentRead);
			}
			catch (Exception)
			{
				return new HttpResponseMessage(HttpStatusCode.RequestTimeout);
			}

		}

		/// <summary>
		/// The send task is returned without being awaited, so the catch covers only message
		/// preparation, and a failure there returns null rather than a task.
		/// </summary>
		private Task<HttpResponseMessage> RequestAsync(HttpMethod method, string url, object payload,CancellationToken token)
		{
			try
			{
				var message = PrepareRequest(method, url, payload);
				if (authToken != default(Guid))
				{
					message.Headers.Add("authToken", authToken.ToString());
				}
				return GetClient().SendAsync(message, HttpCompletionOption.ResponseContentRead, token);
			}
			catch (Exception)
			{

			}
			return null;
		}

		/// <summary>
		/// Same flow as RequestAsync, except that the message comes from PrepareRequestwithtoken.
		/// With a null payload that method returns null, the header access throws, and the caller
		/// receives the synthetic 408 reply.
		/// </summary>
		private async Task<HttpResponseMessage> withtokenRequestAsync(HttpMethod method, string url, object payload = null)
		{
			try
			{
				var message = PrepareRequestwithtoken(method, url, payload);                
				if (authToken != default(Guid))
				{
					message.Headers.Add("authToken", authToken.ToString());
				}
				return await GetClient().SendAsync(message, HttpCompletionOption.ResponseContentRead);
			}
			catch (Exception)
			{
				return new HttpResponseMessage(HttpStatusCode.RequestTimeout);
			}

		}

		/// <summary>
		/// With a payload, the JSON text plus a fixed key string is hashed and prefixed with TOK.
		/// That token goes into the URL and is also the encryption key for the body, so any change
		/// in how UpiJson serializes the payload changes both. Without a payload, the URL is used
		/// as given and no body is sent.
		/// </summary>
		private HttpRequestMessage PrepareRequest(HttpMethod method, string url, object payload)
		{
			if (payload != null)
			{
				var data = PrineRo.Helpers.UpiJson.GetJson(payload);
				string keyName = "<TOKEN_KEY>";
				// For a hash h the token is "TOKh".
				var token = "TOK" + DependencyService.Get<IUpiCrypto>().CalculateMd5Hash(data+ keyName);
				var urlWithToken = PrineRo.Helpers.MainUtility.PrepareUrlWithToken(url, token);
				var encryptedData = MainUtility.EncryptJsonValue(data, token);
				var uri = PrepareUri(urlWithToken);
				return new HttpRequestMessage(method, uri)
				{
					Content = new StringContent(encryptedData, Encoding.UTF8, "application/json")
				};
			}
			return new HttpRequestMessage(method, PrepareUri(url));
		}

		/// <summary>
		/// Builds the same message as PrepareRequest and also stores the bare hash in
		/// FinUPIData.authToken; it returns null when there is no payload.
		/// </summary>
		private HttpRequestMessage PrepareRequestwithtoken(HttpMethod method, string url, object payload)
		{
			if (payload != null)
			{

                var data = PrineRo.Helpers.UpiJson.GetJson(payload);
				string keyName = "<TOKEN_KEY>";
				var token = "TOK" + DependencyService.Get<IUpiCrypto>().CalculateMd5Hash(data + keyName);
				// Replace removes every occurrence of TOK, not only the prefix, and Trim then
				// drops surrounding whitespace.
				FinUPIData.authToken = token.Replace("TOK", "").Trim();
                var urlWithToken = PrineRo.Helpers.MainUtility.PrepareUrlWithToken(url, token);
				var encryptedData = MainUtility.EncryptJsonValue(data, token);
				var uri = PrepareUri(urlWithToken);
				return new HttpRequestMessage(method, uri)
				{
					Content = new StringContent(encryptedData, Encoding.UTF8, "application/json")
				};
			}
			return null;
		}

		/// <summary>
		/// new Uri throws on a relative or malformed URL, which the callers' catch turns into a 408
		/// reply.
		/// </summary>
		private Uri PrepareUri(string url)
		{            
			return new Uri(url);
		}
		#endregion


		/// <summary>
		/// No caller here passes a handler, so the default 200–399 rule always applies.
		/// </summary>
		private void HandleIfErrorResponse(HttpStatusCode statusCode, string content, Action<HttpStatusCode, string> errorHandler = null)
		{
			if (errorHandler != null)
			{
				errorHandler(statusCode, content);
				return;
			}
			_defaultErrorHandler(statusCode, content);
		}

		/// <summary>
		/// Only reached when T is string, so the content comes back as the same text.
		/// </summary>
		private T GetValue<T>(string value)
		{
			return (T)Convert.ChangeType(value, typeof(T));
		}

		/// <summary>
		/// GET without a body. If a non-success status, including the synthetic 408, makes the
		/// default handler throw, the exception reaches the caller unless it is a WebException or
		/// HttpRequestException; those two end in default(T).
		/// </summary>
		public async Task<T> GetAsync<T>(string url, bool useAuthToken = false)
		{
			try
			{
				var response = await RequestAsync(HttpMethod.Get, url).ConfigureAwait(continueOnCapturedContext: false);
				string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);				
				HandleIfErrorResponse(response.StatusCode, content);
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(content);
				}

				// After the token is cleared, later requests go without the header until it is set
				// again.
				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
				return JsonConvert.DeserializeObject<T>(content);
			}
			catch (WebException)
			{
			}
			catch (HttpRequestException)
			{
			}
			return default(T);
		}

		/// <summary>
		/// POST with the encrypted payload. The blank-body check runs before the status check, so
		/// an empty 2xx reply deserializes from the fallback JSON instead of failing. An empty
		/// error reply still throws, with the fallback text as its body.
		/// </summary>
		public async Task<T> PostAsync<T>(string url, object payload, bool useAuthToken = false)
		{
			try
			{
				var response = await RequestAsync(HttpMethod.Post, url, payload).ConfigureAwait(continueOnCapturedContext: false);
				string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
				if (string.IsNullOrWhiteSpace(content) || string.IsNullOrEmpty(content))
				{
					content = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Some Thing Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
				}
				HandleIfErrorResponse(response.StatusCode, content);
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(content);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
				return JsonConvert.DeserializeObject<T>(content);
			}
			catch (HttpRequestException)
			{
				// HttpRequestException yields the same fallback, either as text or deserialized
				// into T, instead of default(T).
				var str = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Some Thing Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(str);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
                return JsonConvert.DeserializeObject<T>(str);
			}
		}

		/// <summary>
		/// Only 2xx replies are read. When encryption is enabled, they are decrypted with the bare
		/// hash of the request JSON, which is the token without its TOK prefix. Non-success replies
		/// skip the error handler and become UpiCommonResponse JSON instead.
		/// </summary>
		public async Task<T> withtokenPostAsync<T>(string url, object payload, bool useAuthToken = false)
		{
			try
			{
                var oo = JsonConvert.SerializeObject(payload);
				var response = await withtokenRequestAsync(HttpMethod.Post, url, payload).ConfigureAwait(continueOnCapturedContext: false);
				if (response.IsSuccessStatusCode)
				{                    
                    string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (FinUPIData.IsEncryptionEnable)
					{
						content = MainUtility.DecryptJsonValue(content, DependencyService.Get<IUpiCrypto>().CalculateMd5Hash(PrineRo.Helpers.UpiJson.GetJson(payload) + "<TOKEN_KEY>"));
					}
					if (string.IsNullOrWhiteSpace(content) || string.IsNullOrEmpty(content))
					{
						content = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Some Thing Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
					}
					HandleIfErrorResponse(response.StatusCode, content);
					if (typeof(T) == typeof(string))
					{
						return GetValue<T>(content);
					}

					if (useAuthToken)
					{
						if (authToken != default(Guid))
						{
							authToken = default(Guid);
						}
					}
					return JsonConvert.DeserializeObject<T>(content);
				}
				else 
				{
					// ResponseCode holds the enum name, so the synthetic 408 gives
					// "RequestTimeout" rather than "408"; the reason phrase appears in both
					// messages.
					var responseObj = JsonConvert.SerializeObject(new UpiCommonResponse()
					{
						ResponseCode = response.StatusCode.ToString(),
                        Response = "Poor Network Connectivity("+ response.ReasonPhrase +"). Please try again.",
						ResponseMessage = "Poor Network Connectivity("+ response.ReasonPhrase +"). Please try again."
					});
					if (typeof(T) == typeof(string))
					{
						return GetValue<T>(responseObj);
					}

					if (useAuthToken)
					{
						if (authToken != default(Guid))
						{
							authToken = default(Guid);
						}
					}
					return JsonConvert.DeserializeObject<T>(responseObj);
				}
				
			}
			catch (HttpRequestException)
			{
				// Only HttpRequestException becomes the fallback; any other exception reaches the
				// caller.
				var str = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Something Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(str);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
                return JsonConvert.DeserializeObject<T>(str);
			}
		}

		/// <summary>
		/// The first argument is not read. The body is read and decrypted whatever the status, and
		/// the default handler then throws RestClientException for codes outside 200–399.
		/// </summary>
		public async Task<T> withtokenPostAsync<T>(string oldfunction, string url, object payload, bool useAuthToken = false)
		{
			try
			{
				var response = await withtokenRequestAsync(HttpMethod.Post, url, payload).ConfigureAwait(continueOnCapturedContext: false);
				string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
				if (FinUPIData.IsEncryptionEnable)
				{
					content = MainUtility.DecryptJsonValue(content, DependencyService.Get<IUpiCrypto>().CalculateMd5Hash(PrineRo.Helpers.UpiJson.GetJson(payload) + "<TOKEN_KEY>"));
				}
				if (string.IsNullOrWhiteSpace(content) || string.IsNullOrEmpty(content))
				{
					content = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Some Thing Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
				}
				HandleIfErrorResponse(response.StatusCode, content);
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(content);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
				return JsonConvert.DeserializeObject<T>(content);
			}
			catch (HttpRequestException)
			{
				var str = "{\"ResponseCode\":\"100\",\"ResponseMessage\":\"Something Went Wrong. Please Try Again Later\",\"Response\":\"Some Thing Went Wrong. Please Try Again Later\"}";
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(str);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
                return JsonConvert.DeserializeObject<T>(str);
			}
		}

		/// <summary>
		/// PUT with the same encrypted payload as PostAsync but with no blank-body fallback;
		/// HttpRequestException ends in default(T).
		/// </summary>
		public async Task<T> PutAsync<T>(string url, object payload, bool useAuthToken = false)
		{
			try
			{
				var response = await RequestAsync(HttpMethod.Put, url, payload).ConfigureAwait(continueOnCapturedContext: false);
				string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
				HandleIfErrorResponse(response.StatusCode, content);
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(content);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
				return JsonConvert.DeserializeObject<T>(content);
			}
			catch (HttpRequestException)
			{
			}
			return default(T);
		}

		/// <summary>
		/// DELETE without a body, handled like GetAsync except that WebException is not caught.
		/// </summary>
		public async Task<T> DeleteAsync<T>(string url, bool useAuthToken = false)
		{
			try
			{
				var response = await RequestAsync(HttpMethod.Delete, url).ConfigureAwait(continueOnCapturedContext: false);
				string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
				HandleIfErrorResponse(response.StatusCode, content);
				if (typeof(T) == typeof(string))
				{
					return GetValue<T>(content);
				}

				if (useAuthToken)
				{
					if (authToken != default(Guid))
					{
						authToken = default(Guid);
					}
				}
				return JsonConvert.DeserializeObject<T>(content);
			}
			catch (HttpRequestException)
			{
			}
			return default(T);
		}
    }
}
