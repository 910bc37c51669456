/*
 * Defines IRequestWithLicenceKey, the licence-key property that the request contracts share, and
 * two requests. The first asks for product descriptions and adds requester details and a version
 * limit. The second is a proxy form of LicenceAllocationRequest that adds IPAddressOrigin, and it
 * can be built from an existing allocation request by copying each field across.
 */
using System.Runtime.Serialization;

namespace Calretec.InterApp.Licensing
{
    public interface IRequestWithLicenceKey
    {
        string LicenceKey { get; set; }
    }

    [DataContract]
    public class ProductDescriptionRequest : IRequestWithLicenceKey
    {
        /// <summary>
        /// versionLimit defaults to 10. Because there is no parameterless constructor, every
        /// instance created in code passes through here.
        /// </summary>
        public ProductDescriptionRequest(string licenceKey, string requesterName = null, string requesterVersion = null, int versionLimit = 10)
        {
            this.LicenceKey = licenceKey;
            this.RequesterName = requesterName;
            this.RequesterVersion = requesterVersion;
            this.VersionLimit = versionLimit;
        }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string RequesterName { get; set; }

        [DataMember]
        public string RequesterVersion { get; set; }

        [DataMember]
        public int VersionLimit { get; set; }
    }

    [DataContract]
    public sealed class LicenceAllocationProxyRequest : LicenceAllocationRequest
    {
        public LicenceAllocationProxyRequest()
        {
            ComputerSystemHash = new ComputerSystemHash();
        }

        public LicenceAllocationProxyRequest(string clientInstallationIdentifier, string licenceKey, string productName, string productVersion, int productEditionId, ComputerSystemHash computerSystemHash, string ipAddress, string userName = null, string machineName = null)
            : base(clientInstallationIdentifier, licenceKey, productName, productVersion, productEditionId, computerSystemHash, ipAddress, userName, machineName) { }

        /// <summary>
        /// Copies the fields one by one, including the hash reference, so the new request and the
        /// original share one ComputerSystemHash object; IPAddressOrigin stays null.
        /// </summary>
        public LicenceAllocationProxyRequest(LicenceAllocationRequest request)
            : this(request.ClientInstallationIdentifier, request.LicenceKey, request.ProductName, request.ProductVersion, request.ProductEditionId,
                request.ComputerSystemHash, request.IPAddress, request.UserName, request.MachineName)
        {
        }

        [DataMember]
        public string IPAddressOrigin { get; set; }
    }
}
