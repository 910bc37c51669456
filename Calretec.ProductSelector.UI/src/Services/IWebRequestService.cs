/*
 * Contract for HTTP access: typed content from a request with an argument dictionary, typed
 * content from a JSON post body, and raw bytes downloaded with progress.
 */
using System;
using System.Collections.Generic;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.Services
{
    public interface IWebRequestService
    {
        Task<TModelType> GetResponseContent<TModelType>(Uri location, string requestExtension, IDictionary<string, string> args);

        Task<TModelType> GetResponseContentFromJsonPost<TModelType>(Uri location, string requestExtension, object postData);

        /// <summary>
        /// The online locator returns this task directly, so download failures reach whoever awaits
        /// the component retrieval.
        /// </summary>
        Task<byte[]> DownloadByteArrayWithProgress(Uri location, Engine.IProgressReporter progressReporter);
    }
}
