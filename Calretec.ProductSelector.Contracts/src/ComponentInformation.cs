/*
 * Serializable reply about one component, giving its latest version and a flag saying whether an
 * upgrade is available.
 */
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ComponentInformation
    {
        [DataMember] public string Name  { get; set; }
        [DataMember] public VersionNumber LatestVersion  { get; set; }
        [DataMember] public bool IsUpgradeAvailable  { get; set; }
    }
}
