/*
 * Contracts for a licence allocation response, which pairs a LicenceAllocationResult with an
 * optional encoded licence string, and for a products request carrying a licence key plus the
 * requester's name and version.
 */
using System.Runtime.Serialization;

namespace Calretec.InterApp.Licensing
{
    [DataContract]
    public class LicenceAllocationResponse
    {
        [DataMember]
        public LicenceAllocationResult Result { get; set; }

        [DataMember]
        public string EncodedLicence { get; set; }

        public LicenceAllocationResponse()
        {
        }

        /// <summary>
        /// encodedLicence defaults to null, so a response can be built from the result code alone,
        /// leaving EncodedLicence null.
        /// </summary>
        public LicenceAllocationResponse(LicenceAllocationResult result, string encodedLicence=null)
        {
            Result = result;
            EncodedLicence = encodedLicence;
        }
    }

    [DataContract]
    public class ProductsRequest
    {
        public ProductsRequest()
        {
        }

        public ProductsRequest(string licenceKey, string requesterName, string requesterVersion)
        {
            LicenceKey = licenceKey;
            RequesterName = requesterName;
            RequesterVersion = requesterVersion;
        }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string RequesterName { get; set; }

        [DataMember]
        public string RequesterVersion { get; set; }
    }
}
