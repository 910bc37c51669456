/*
 * Requests licence allocation and deallocation from a web service over an HttpClient whose base
 * address the caller sets. Allocation serializes the request as JSON, posts it, deserializes the
 * reply and decodes its encoded licence through the injected decoder, turning any exception into
 * an UnknownError result. Deallocation posts the same request type to a separate path, and its two
 * Execute wrappers discard every failure.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Calretec.InterApp.Exceptions;

namespace Calretec.InterApp.Licensing
{
    public class LicenceAllocator
    {
        private const string LicenceAllocationUriExtension = "licenceallocation";
        private const string LicenceDeallocationUriExtension = "licencedeallocation";

        private readonly HttpClient _httpClient;

        /// <summary>
        /// Allocation posts through this delegate, which is bound to the virtual DoPost, so a
        /// subclass override of DoPost is the one called.
        /// </summary>
        private readonly Func<string, LicenceAllocationRequest, Task<LicenceAllocationResponse>> _postFunc;

        private readonly ILicenceDecoder _licenceDecoder;

        public LicenceAllocator(HttpClient httpClient, ILicenceDecoder licenceDecoder)
        {
            _httpClient = httpClient;
            _licenceDecoder = licenceDecoder;
            _postFunc = DoPost;
        }

        /// <summary>
        /// The path resolves against the client's base address, and a non-success status throws
        /// before the body is read.
        /// </summary>
        protected virtual async Task<LicenceAllocationResponse> DoPost(string uriExtension,
            LicenceAllocationRequest request)
        {
            var stringContent = new StringContent(SerializationHelper.SerializeToString(request), Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync(uriExtension, stringContent);
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidLicenceAllocationResponseException(request.ClientInstallationIdentifier,
                    response.StatusCode);
            }

            var stringData = await response.Content.ReadAsStringAsync();
            var licenceAllocationResponse = SerializationHelper.Deserialize<LicenceAllocationResponse>(stringData);
            return licenceAllocationResponse;
        }

        public LicenceAllocation RequestAllocation(LicenceAllocationRequest request)
        {
            // Blocks on the async call. Failures there already become a result, so only the null
            // check can escape, wrapped in an AggregateException.
            return RequestAllocationAsync(request).Result;
        }

        public async Task<LicenceAllocation> RequestAllocationAsync(LicenceAllocationRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            try
            {
                var response = await _postFunc(LicenceAllocationUriExtension, request);
                var licence = _licenceDecoder.Decode(response.EncodedLicence);
                return new LicenceAllocation(response.Result, licence);
            }
            catch (Exception e)
            {
                // Transport, status, deserialization and decoding failures all land here; only the
                // exception message is kept.
                return new LicenceAllocation(LicenceAllocationResult.UnknownError, null, e.Message);
            }
        }

        public void ExecuteDeallocation(LicenceAllocationRequest request)
        {
            try
            {
                // Wait wraps any failure in an AggregateException, which the empty catch discards
                // together with every other error.
                RequestDeallocation(request).Wait();
            }
            catch
            {
            }
        }

        public async Task ExecuteDeallocationAsync(LicenceAllocationRequest request)
        {
            try
            {
                await RequestDeallocation(request);
            }
            catch
            {
            }
        }

        public async Task RequestDeallocation(LicenceAllocationRequest request)
        {
            // Caps the post at five seconds, but the timeout is set on the client the allocator
            // holds rather than on this single request.
            _httpClient.Timeout = new TimeSpan(0, 0, 5);
            var stringContent = new StringContent(SerializationHelper.SerializeToString(request), Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync(LicenceDeallocationUriExtension, stringContent);
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidLicenceDeallocationResponseException(request.ClientInstallationIdentifier,
                    response.StatusCode);
            }
        }
    }
}
