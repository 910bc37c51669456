/*
 * Request contract for allocating a licence. It names the client installation, licence key,
 * product, version and edition id, and it carries a ComputerSystemHash plus the caller's IP
 * address and optional user and machine names. The parameterless constructor pre-fills an empty
 * ComputerSystemHash, while the full constructor stores whatever hash it is given, null included.
 */
using System.Runtime.Serialization;

namespace Calretec.InterApp.Licensing
{
    [DataContract]
    public class LicenceAllocationRequest : IRequestWithLicenceKey
    {
        public LicenceAllocationRequest()
        {
            ComputerSystemHash = new ComputerSystemHash();
        }

        /// <summary>
        /// userName and machineName default to null, so callers may leave them out; every other
        /// argument is stored exactly as passed, without any checks.
        /// </summary>
        public LicenceAllocationRequest(string clientInstallationIdentifier, string licenceKey, string productName, string productVersion, int productEditionId, ComputerSystemHash computerSystemHash, string ipAddress, string userName = null, string machineName = null)
        {
            ClientInstallationIdentifier = clientInstallationIdentifier;
            LicenceKey = licenceKey;
            ProductName = productName;
            ProductVersion = productVersion;
            ProductEditionId = productEditionId;
            ComputerSystemHash = computerSystemHash;
            IPAddress = ipAddress;
            UserName = userName;
            MachineName = machineName;
        }

        [DataMember]
        public string ClientInstallationIdentifier { get; set; }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public int ProductEditionId { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public ComputerSystemHash ComputerSystemHash { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string MachineName { get; set; }
    }
}
