/*
 * Checks the three remote services the selector depends on and reports each one as a
 * NetworkDiagnosticResponse. The extranet and services checks fetch a status path relative to
 * their configured URLs through IWebRequestService. The licensing check runs the full licence key
 * validation, which itself calls the extranet web API. Each check catches its own exceptions and
 * turns them into an offline entry with InternalServerError, so a run yields three entries.
 * Failures are also written to the static Serilog logger.
 */
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Validation;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public sealed class NetworkDiagnosticService : INetworkDiagnosticService
    {
        private const string ExtranetServiceName = "Extranet";

        private const string LicensingServiceName = "Licencing";

        private const string ServicesServiceName = "Services";

        /// <summary>
        /// Marks entries that come from a caught exception rather than from a real HTTP reply.
        /// </summary>
        private const HttpStatusCode ExceptionHttpStatusCode = HttpStatusCode.InternalServerError;

        private readonly IWebRequestService _webRequestService;

        private readonly IApplicationConfiguration _applicationConfiguration;

        private readonly ILicenceKeyValidator _licenceKeyValidator;

        public NetworkDiagnosticService(IWebRequestService webRequestService,
            IApplicationConfiguration applicationConfiguration, ILicenceKeyValidator licenceKeyValidator)
        {
            _webRequestService = webRequestService;
            _applicationConfiguration = applicationConfiguration;
            _licenceKeyValidator = licenceKeyValidator;
        }

        /// <summary>
        /// Checks the network status asynchronous.
        /// </summary>
        /// <returns>
        /// A Task with an array of NetworkDiagnosticResponses
        /// </returns>
        public async Task<NetworkDiagnosticResponse[]> CheckNetworkStatusAsync(string licenseKey)
        {
            // The checks run one after another, not in parallel, so the total time is the sum of
            // all three. The array order is Extranet, Licencing, Services.
            List<NetworkDiagnosticResponse> responses = new List<NetworkDiagnosticResponse>();

            var extranetResponse = await GetExtranetApiStatusAsync();

            responses.Add(extranetResponse);

            var licenseApiResponse = await GetLicenceKeyResponse(licenseKey);

            responses.Add(licenseApiResponse);

            var servicesApiResponse = await GetServicesApiStatus();

            responses.Add(servicesApiResponse);

            return responses.ToArray();
        }

        private async Task<NetworkDiagnosticResponse> GetLicenceKeyResponse(string licenseKey)
        {
            try
            {
                var (licenceValidationResult, message) = await _licenceKeyValidator.ValidateAsync(licenseKey);

                // Only Valid counts as online. Invalid and Error both map to ServiceUnavailable,
                // with the validator's message as the error text, so a badly formed key also
                // reports the licensing service as unavailable.
                var status = licenceValidationResult == LicenceValidationResult.Valid;

                if (!status)
                {
                    Log.Warning("Network Diagnostic Error: {serviceName} {errorMessage}", LicensingServiceName, message);
                }

                return new NetworkDiagnosticResponse(LicensingServiceName, status, message, status? HttpStatusCode.OK : HttpStatusCode.ServiceUnavailable);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[NetworkDiagnosticService][GetLicenceKeyResponse]");

                return new NetworkDiagnosticResponse(LicensingServiceName, false, ex.Message, ExceptionHttpStatusCode);
            }
        }

        private async Task<NetworkDiagnosticResponse> GetExtranetApiStatusAsync()
        {
            try
            {
                var request =
                    await _webRequestService.GetResponseAsync(new Uri(_applicationConfiguration.ExtranetUrl), "status", new Dictionary<string,string>());

                LogWarningMessage(ExtranetServiceName, request);

                // ReasonPhrase is used as the error message, so a successful check carries the
                // reply's reason text, such as "OK", in ErrorMessage.
                return new NetworkDiagnosticResponse(ExtranetServiceName, request.IsSuccessStatusCode,request.ReasonPhrase,
                    request.StatusCode);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[NetworkDiagnosticService][GetExtranetApiStatusAsync]");

                return new NetworkDiagnosticResponse(ExtranetServiceName, false, ex.Message, ExceptionHttpStatusCode);
            }
        }

        private static void LogWarningMessage(string serviceName, HttpResponseMessage response)
        {
            // Successful replies produce no log line, so the log records only failing checks.
            if (response.IsSuccessStatusCode)
            {
                return;
            }

            Log.Warning("Network Diagnostic Error: {serviceName} {statusCode} {reasonPhrase}", serviceName,
                response.StatusCode, response.ReasonPhrase);
        }

        private async Task<NetworkDiagnosticResponse> GetServicesApiStatus()
        {
            try
            {
                // Uses ServicesUrl and the "/api/status" path; how the leading slash combines with
                // the base URL is decided inside IWebRequestService.
                var request =
                    await _webRequestService.GetResponseAsync(new Uri(_applicationConfiguration.ServicesUrl),
                        "/api/status", new Dictionary<string, string>());

                LogWarningMessage(ServicesServiceName, request);

                return new NetworkDiagnosticResponse(ServicesServiceName, request.IsSuccessStatusCode,
                    request.ReasonPhrase, request.StatusCode);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[NetworkDiagnosticService][GetServicesApiStatus]");

                return new NetworkDiagnosticResponse(ServicesServiceName, false, ex.Message, ExceptionHttpStatusCode);
            }
        }
    }
}
