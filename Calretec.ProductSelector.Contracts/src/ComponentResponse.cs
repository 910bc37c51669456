/*
 * Serializable reply carrying a single download address as a plain string.
 */
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ComponentResponse
    {
        [DataMember] public string DownloadUri { get; set; }
    }
}
