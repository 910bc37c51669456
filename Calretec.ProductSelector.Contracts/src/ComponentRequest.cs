/*
 * Serializable request naming a product, one of its components and a version; it carries no
 * licence key.
 */
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ComponentRequest
    {
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string ComponentName { get; set; }
        [DataMember] public VersionNumber Version { get; set; }
    }
}
