/*
 * Exception for REST calls that either wraps another exception or carries the HTTP status code and
 * response body of a failed request.
 */
using System;
using System.Net;
namespace PrineRo.DataService
{
	public class RestClientException : Exception
	{
		public HttpStatusCode statusCode;
		public string responseBody;

		public RestClientException(string message) : base(message)
		{
		}

		public RestClientException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public RestClientException(Exception innerException) : base(innerException.Message, innerException)
		{
		}

        /// <summary>
        /// Only this constructor sets statusCode and responseBody; the other constructors leave the
        /// body null and the status code at its default.
        /// </summary>
        public RestClientException(HttpStatusCode statusCode, string responseBody) : 
			base(string.Format("Request responded with status code={0}, response={1}", statusCode, responseBody))
		{
			this.statusCode = statusCode;
			this.responseBody = responseBody;
		}
	}
}
