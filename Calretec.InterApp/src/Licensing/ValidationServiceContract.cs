/*
 * Contracts for licence validation: a direct request and a proxy request, each carrying a licence
 * key, product name, product version and client installation identifier, and a response that wraps
 * one LicenceValidationResult. The two request types have matching members and constructors but
 * are unrelated classes, so neither can be passed where the other is expected. Their parameterless
 * constructors leave every field null.
 */
using System.Runtime.Serialization;

namespace Calretec.InterApp.Licensing
{
    [DataContract]
    public class LicenceValidationRequest : IRequestWithLicenceKey
    {
        public LicenceValidationRequest() {}
        /// <summary>
        /// Arguments are stored without checks. clientInstallationIdentifier comes last here,
        /// unlike LicenceAllocationRequest, where it is the first parameter.
        /// </summary>
        public LicenceValidationRequest(string licenceKey, string productName, string productVersion, string clientInstallationIdentifier)
        {
            this.LicenceKey = licenceKey;
            this.ProductName = productName;
            this.ProductVersion = productVersion;
            this.ClientInstallationIdentifier = clientInstallationIdentifier;
        }        

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public string ClientInstallationIdentifier { get; set; }
    }

    [DataContract]
    public class LicenceValidationProxyRequest : IRequestWithLicenceKey
    {
        public LicenceValidationProxyRequest() { }
        public LicenceValidationProxyRequest(string licenceKey, string productName, string productVersion, string clientInstallationIdentifier)
        {
            this.LicenceKey = licenceKey;
            this.ProductName = productName;
            this.ProductVersion = productVersion;
            this.ClientInstallationIdentifier = clientInstallationIdentifier;
        }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public string ClientInstallationIdentifier { get; set; }        
    }

    [DataContract]
    public class LicenceValidationResponse
    {
        /// <summary>
        /// Leaves Result at its default, LicenceValidationResult.None, until a caller sets it.
        /// </summary>
        public LicenceValidationResponse()
        {            
        }

        public LicenceValidationResponse(LicenceValidationResult result)
        {
            this.Result = result;
        }

        [DataMember]
        public LicenceValidationResult Result { get; set; }
    }
}
