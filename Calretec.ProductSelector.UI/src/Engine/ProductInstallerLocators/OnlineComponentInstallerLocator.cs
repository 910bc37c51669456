/*
 * Online locator that asks a URI service for the component's download address at the given source,
 * then downloads the package bytes with progress. A service-unavailable failure during URI lookup
 * is reported with the component's name and version, then rethrown to the caller.
 */
using System;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Services;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ProductInstallerLocators
{
    [InstallType(InstallationType.Online)]
    public class OnlineComponentInstallerLocator : IComponentInstallerLocator
    {
        private readonly IWebRequestService _webRequestService;
        private readonly IComponentDownloadUriService _componentDownloadUriService;

        public OnlineComponentInstallerLocator(IWebRequestService webRequestService, IComponentDownloadUriService componentDownloadUriService)
        {
            _webRequestService = webRequestService;
            _componentDownloadUriService = componentDownloadUriService;
        }

        public Task<byte[]> Locate(ProductDescriptionViewModel product, ComponentDescriptionViewModel component, string sourcePath, IProgressReporter progressReporter)
        {
            // Stays empty only when the catch runs, and the catch always rethrows, so the download
            // line never sees an empty value.
            var downloadUri = string.Empty;

            progressReporter.Report($@"Retrieving valid download URI from {sourcePath}");
            try
            {
                // Exceptions of other types from this call are not caught or reported here; they
                // propagate as they are.
                downloadUri = _componentDownloadUriService.GetComponentDownloadUri(product, component.Component, sourcePath);
                progressReporter.ReportWithoutProgress($@"Component location {downloadUri}");
            }
            catch (ComponentServiceUnavailableException ex)
            {
                var message = $"Uri resolution for component {ex.Component.Name} ({ex.Component.Version}) failed with response ({ex.Message})";
                progressReporter.ReportError(message, ex);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }

            // new Uri throws UriFormatException for a relative or malformed string. The download
            // task is returned without awaiting, so its failures surface when the caller awaits
            // it.
            return _webRequestService.DownloadByteArrayWithProgress(new Uri(downloadUri), progressReporter);
        }
    }
}
