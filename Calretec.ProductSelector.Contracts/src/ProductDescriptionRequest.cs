/*
 * Serializable request for product descriptions, carrying a licence key plus the requesting
 * program's name and version as strings.
 */
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ProductDescriptionRequest
    {
        [DataMember] public string LicenceKey { get; set; }
        [DataMember] public string RequesterName { get; set; }
        [DataMember] public string RequesterVersion { get; set; }
    }
}
