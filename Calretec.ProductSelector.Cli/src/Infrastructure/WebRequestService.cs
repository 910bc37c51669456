/*
 * Wraps HTTP calls: each request builds a client from the factory with the given base address and
 * sends either a GET with an encoded query string or a JSON POST. Through TryRequestAsync it then
 * returns the successful response or logs the status and throws ProductSelectorGeneralException.
 * The typed methods deserialize the body with ReadAsAsync. Downloads use a separate client with a
 * ten-minute timeout and a throttled progress callback that reports rate, size and time remaining.
 */
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Services;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
    public sealed class WebRequestService : IWebRequestService
    {
        private readonly ILogger _logger;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IHttpClientFactory _httpClientFactory;

        public WebRequestService(ILogger logger, IDateTimeProvider dateTimeProvider, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _dateTimeProvider = dateTimeProvider;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// The URL comes from BuildWebRequestUrl and is relative to baseAddress; a failure status
        /// throws before any deserialization is tried.
        /// </summary>
        public async Task<TModelType> GetResponseContentAsync<TModelType>(Uri baseAddress, string endPoint, IDictionary<string, string> args)
        {
            var url = BuildWebRequestUrl(endPoint, args);
            _logger.Debug("[WebRequestService][GetResponseContentAsync] Making Request to " + url);
            var result = await TryRequestAsync(baseAddress, c => c.GetAsync(url)).ConfigureAwait(false);
            return await result.Content.ReadAsAsync<TModelType>().ConfigureAwait(false);
        }

        /// <summary>
        /// postData is serialized as JSON and posted to endPoint, and no query string is added.
        /// </summary>
        public async Task<TModelType> GetResponseContentFromJsonPostAsync<TModelType>(Uri baseAddress, string endPoint, object postData)
        {
            _logger.Debug($"[WebRequestService][GetResponseContentFromJsonPostAsync] Making Request to {baseAddress}{endPoint}");
            var result = await TryRequestAsync(baseAddress, c => c.PostAsJsonAsync(endPoint, postData)).ConfigureAwait(false);
            return await result.Content.ReadAsAsync<TModelType>().ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the raw successful response, which is not disposed here, so the caller owns it
        /// and its content.
        /// </summary>
        public async Task<HttpResponseMessage> GetResponseAsync(Uri baseAddress, string endPoint, IDictionary<string, string> args)
        {
            var url = BuildWebRequestUrl(endPoint, args);
            _logger.Debug("[WebRequestService][GetResponseContentAsync] Making Request to " + url);
            return await TryRequestAsync(baseAddress, c => c.GetAsync(url)).ConfigureAwait(false);
        }

        public async Task<byte[]> DownloadByteArrayWithProgressAsync(Uri location, IProgressReporter? progressReporter)
        {
            // start anchors the average rate, and lastUpdate begins at the same moment, so the
            // first report comes no sooner than 500 ms into the download.
            var start = _dateTimeProvider.Now;
            var lastUpdate = start;

            // Wire up progress handler to track changes
            void progress(System.Net.Http.Handlers.HttpProgressEventArgs e)
            {
                var current = _dateTimeProvider.Now;
                // Events within 500 ms of the last accepted one are dropped, so updates arrive at
                // most about twice a second.
                if (current.Subtract(lastUpdate).TotalMilliseconds < 500)
                {
                    return;
                }

                lastUpdate = current;

                // Calc download rate
                var rate = (long)(e.BytesTransferred / current.Subtract(start).TotalSeconds);

                // Calc secs remaining
                var secondsRemaining = (e.TotalBytes.GetValueOrDefault() - e.BytesTransferred) / rate;
                // Rate is the average since start, not the instant speed: 5,000,000 bytes after 2
                // s gives 2,500,000 B/s, and with 10,000,000 total bytes the remaining 5,000,000
                // take 2 seconds. A missing total counts as zero.
                var msg = rate.FormatBytes() + "/s - " + e.BytesTransferred.FormatBytes() + " of " + e.TotalBytes.GetValueOrDefault().FormatBytes() + ", " + secondsRemaining.FuzzyTimeRemaining() + " remaining";

                // Without a reporter, only the percentage is logged and the formatted message is
                // discarded.
                if (progressReporter is null)
                {
                    Log.Information("Downloading {progress:D2}%", e.ProgressPercentage);
                    return;
                }

                progressReporter.Report(msg, state: LogEntryState.Busy, progress: e.ProgressPercentage);
            }

            // Kick off download task
            var client = _httpClientFactory.Build(baseUri: location, timeout: new TimeSpan(0, 10, 0), progress);
            // The client comes from the factory with the location as base address, a ten-minute
            // timeout and the progress handler, and the whole file is buffered into one byte
            // array.
            return await client.GetByteArrayAsync(location).ConfigureAwait(false);
        }

        /// <summary>
        /// Every request gets a new client from the factory. A non-success response is logged with
        /// base address, status code and reason phrase, and the thrown exception carries only the
        /// base-address message; the response body is not read.
        /// </summary>
        private async Task<HttpResponseMessage> TryRequestAsync(Uri location, Func<HttpClient, Task<HttpResponseMessage>> action)
        {
            var client = _httpClientFactory.Build(baseUri: location);
            var response = await action(client).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return response;
            }

            var errorMessage = "There was an error performing web request to : " + client.BaseAddress!.AbsoluteUri;
            _logger.Error(errorMessage);
            _logger.Error("Received an invalid Status Code: " + response.StatusCode.ToString());
            _logger.Error("The Reason: " + response.ReasonPhrase);

            throw new ProductSelectorGeneralException(errorMessage);
        }

        /// <summary>
        /// Builds a relative URL from the endpoint and URL-encoded arguments: "versions" with {id:
        /// 7, os: x64} becomes "versions/?id=7&amp;os=x64", and empty args leave a trailing "/?".
        /// </summary>
        private static string BuildWebRequestUrl(string controllerName, IDictionary<string, string> args)
        {
            var queryString = HttpUtility.ParseQueryString(string.Empty);
            foreach (var arg in args)
            {
                queryString.Add(arg.Key, arg.Value);
            }

            return $"{controllerName}/?{queryString}";
        }
    }
}
