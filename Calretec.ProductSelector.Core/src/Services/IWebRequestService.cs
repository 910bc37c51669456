using Calretec.ProductSelector.Core.Engine;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    /// <summary>
    /// Defines a service for sending web requests.
    /// </summary>
    public interface IWebRequestService
    {
        /// <summary>
        /// Gets the http content of the response for the given parameters as a requested model type.
        /// </summary>
        /// <returns>The http response content as the requested model type.</returns>
        Task<TModelType> GetResponseContentAsync<TModelType>(Uri baseAddress, string endPoint, IDictionary<string, string> args);

        /// <summary>
        /// Gets the http content of the response for the given parameters as a requested model type.
        /// </summary>
        /// <remarks>This method is only used for validating licence keys as the current ProductSelector expects an application/json body </remarks>
        /// <returns>The requested model type result.</returns>
        Task<TModelType> GetResponseContentFromJsonPostAsync<TModelType>(Uri baseAddress, string endPoint, object postData);

        /// <summary>
        /// Downloads a file as a byte array.
        /// </summary>
        /// <returns> A byte array containing the requested file data </returns>
        Task<byte[]> DownloadByteArrayWithProgressAsync(Uri location, IProgressReporter progressReporter);

        /// <summary>
        /// Gets the http response for the given parameters
        /// </summary>
        /// <returns>Returns a http response message.</returns>
        Task<HttpResponseMessage> GetResponseAsync(Uri baseAddress, string endPoint, IDictionary<string, string> args);
    }
}
