/*
 * Serializable request for information on one product component, identified by licence key,
 * product name, component name and version.
 */
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ComponentInformationRequest
    {
        [DataMember] public string LicenceKey { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string ComponentName { get; set; }
        [DataMember] public VersionNumber Version { get; set; }
    }
}
