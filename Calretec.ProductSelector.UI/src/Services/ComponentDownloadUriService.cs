/*
 * Asks a remote component service where a component can be downloaded from. It posts the product
 * name, component name and version as JSON to the Component endpoint under sourcePath and blocks
 * until the reply arrives. A missing reply or a missing DownloadUri yields an empty string. Any
 * failure during the request is logged and rethrown as ComponentServiceUnavailableException, which
 * carries the component so callers can report which one failed.
 */
using Calretec.ProductSelector.Contracts;
using System;
using System.Net;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.ViewModels;
using Calretec.ProductSelector.UI.Engine;
using Calretec.ProductSelector.UI.Extensions;

namespace Calretec.ProductSelector.UI.Services
{
    public class ComponentDownloadUriService : IComponentDownloadUriService
    {
        private readonly IWebRequestService _webRequestService;
        private readonly ILog _logger;

        public ComponentDownloadUriService(IWebRequestService webRequestService, ILog logger)
        {
            _webRequestService = webRequestService;
            _logger = logger;
        }

        public string GetComponentDownloadUri(ProductDescriptionViewModel product, ComponentDescription component, string sourcePath)
        {
            // The URI check sits outside the try block, so a malformed sourcePath surfaces as
            // InstallationException rather than as a service-unavailable error.
            if (!Uri.TryCreate(sourcePath, UriKind.Absolute, out var uriSourcePath))
            {
                _logger.Error($"[ComponentDownloadUriService][GetComponentDownloadUri] invalid URL {sourcePath}");
                throw new InstallationException($"Supplied location {sourcePath} must be a valid Uri.");
            }

            try
            {
                var task = _webRequestService.GetResponseContentFromJsonPost<ComponentResponse>(uriSourcePath, "Component",
                    new ComponentRequest
                    {
                        ProductName = product.Name,
                        ComponentName = component.Name,
                        Version = component.Version
                    });

                // Reading Result blocks the calling thread until the post completes.
                return ComponentDownloadUri(task.Result?.DownloadUri);
            }
            catch (Exception exception)
            {
                _logger.Error($"[ComponentDownloadUriService][GetComponentDownloadUri] {exception.Format(true)}");

                // When the HTTP failure wraps a WebException, its Status is added to the message
                // to show what kind of network failure occurred.
                if (exception is System.Net.Http.HttpRequestException request && request.InnerException is System.Net.WebException web)
                {
                    throw new ComponentServiceUnavailableException($"GetComponentDownloadUri {uriSourcePath} with status {web.Status}", component, exception);
                }

                throw new ComponentServiceUnavailableException($"GetComponentDownloadUri {uriSourcePath}", component, exception);
            }
        }

        private string ComponentDownloadUri(string downloadUri)
        {
            return downloadUri ?? string.Empty;
        }
    }

    /// <summary>
    /// Keeps the failing component alongside the message and the original exception.
    /// </summary>
    public sealed class ComponentServiceUnavailableException : Exception
    {
        public ComponentDescription Component { get; }

        public ComponentServiceUnavailableException(string message, ComponentDescription component, Exception ex) : base(message, ex)
        {
            this.Component = component;
        }
    }
}
