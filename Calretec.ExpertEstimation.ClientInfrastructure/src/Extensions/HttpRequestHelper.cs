/*
 * HTTP helpers: build a request with a five second timeout, send a HEAD to check if a URL answers,
 * and judge a response by its status code.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class HttpRequestHelper
    {
		public static bool IsValidResponse(this HttpWebResponse response)
		{
			if (response is null)
			{
				return false;
			}
			
			// Status codes from 100 up to 399 pass. For example, 302 passes, while 404 and 500
			// fail.
			var code = (int)response.StatusCode;
			
			return code >= 100 && code < 400;
		}

        /// <summary>
        /// Returns false on a WebException, which covers unreachable hosts and error status codes.
        /// Other exception types still propagate.
        /// </summary>
        public static async Task<bool> CanAccessUrl(string url)
		{
			var accessible = false;
			try
			{
				var request = GetRequest(url);
				// HEAD asks only for headers, so no response body is downloaded.
				request.Method = WebRequestMethods.Http.Head;
                
				if (await request.GetResponseAsync() is HttpWebResponse response)
				{
					accessible = response.IsValidResponse();
				}
			}
			catch (WebException)
			{
				// pass
			}
			return accessible;
		}

		public static HttpWebRequest GetRequest(string url)
		{
			var request = WebRequest.Create(url) as HttpWebRequest;
			// Timeout is in milliseconds.
			request.Timeout = 5000;
			return request;
		}
	}
}
