/*
 * Choice between Rename (0) and Overwrite (1) when resource names conflict; members are serialized
 * by name.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
    [DataContract]
    public enum ResourceNameConflictResolution
    {
        [EnumMember]
        Rename,
        [EnumMember]
        Overwrite
    }
}
