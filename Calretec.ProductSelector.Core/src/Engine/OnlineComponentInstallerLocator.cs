/*
 * Turns a source path into a component package held as bytes. LocateAndDownloadAsync asks the URI
 * service for the address matching the product name and the component's name and version, then
 * passes the result to DownloadAsync, which checks it and fetches the bytes through the web
 * request service while reporting progress. The class keeps no state beyond its two injected
 * services, so DownloadAsync can also be called directly with a known URI.
 */
using System;
using System.Threading.Tasks;

using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Services;

namespace Calretec.ProductSelector.Core.Engine
{
    /// <summary>
    /// Resolves a component's download URI from a source path and downloads the package into
    /// memory.
    /// </summary>
    public class OnlineComponentInstallerLocator : IComponentInstallerLocator
    {
        private readonly IWebRequestService _webRequestService;
        private readonly IComponentDownloadUriService _componentDownloadUriService;

        public OnlineComponentInstallerLocator(IWebRequestService webRequestService, IComponentDownloadUriService componentDownloadUriService)
        {
            _webRequestService = webRequestService;
            _componentDownloadUriService = componentDownloadUriService;
        }

        public async Task<byte[]> LocateAndDownloadAsync(ProductDescription product, ComponentDescription component, string sourcePath, IProgressReporter progressReporter)
        {
            progressReporter.LogAndReport("Retrieving valid download URI from " + sourcePath, "[OnlineComponentInstallerLocator][LocateAsync]");

            string? downloadUri;
            try
            {
                 downloadUri = await _componentDownloadUriService.GetComponentDownloadUriAsync(sourcePath, product.Name, component.Name, component.Version);
            }
            catch (Exception ex)
            {
                // The error is reported without progress and then rethrown, so callers still see
                // the failure.
                progressReporter.ReportWithoutProgress($"Uri resolution for component {component.Name} ({component.Version}) failed with response ({ex.Message})", LogEntryState.Error);
                throw;
            }

            // A null or relative URI from the service is not caught here; DownloadAsync turns it
            // into ComponentServiceUnavailableException, which the catch above does not report.
            return await DownloadAsync(component, downloadUri, progressReporter);
        }

        /// <summary>
        /// Only an absolute URI is accepted; a relative one or null throws
        /// ComponentServiceUnavailableException.
        /// </summary>
        public async Task<byte[]> DownloadAsync(ComponentDescription component, string downloadUri, IProgressReporter progressReporter)
        {
            if (Uri.TryCreate(downloadUri, UriKind.Absolute, out Uri? uri))
            {
                progressReporter.LogAndReport($"Downloading component from {uri}", "[OnlineComponentInstallerLocator][DownloadAsync]");
                // ConfigureAwait(false) lets the rest of the download continue off the caller's
                // synchronization context; the whole package comes back as one array.
                return await _webRequestService.DownloadByteArrayWithProgressAsync(uri, progressReporter).ConfigureAwait(false);
            }

            var message = $"Trying to create Uri for component {component.Name} ({component.Version}) failed for string '{downloadUri}'";
            // The exception is built with the component as well as the message.
            throw new ComponentServiceUnavailableException(component, message);
        }
    }
}
