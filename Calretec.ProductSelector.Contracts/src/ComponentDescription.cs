/*
 * Serializable description of one component: its name, current version, the versions offered with
 * their release dates, and the product selector version it needs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ComponentDescription
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public VersionNumber Version { get; set; }
        [DataMember] public List<ComponentVersion> AvailableVersions { get; set; }
        [DataMember] public VersionNumber RequiredProductSelectorVersion { get; set; }
    }
}
