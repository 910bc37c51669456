/*
 * Choice between KeepExisting (0) and KeepBoth (1) in take-off set DTOs; members are serialized by
 * name.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    [DataContract]
    public enum ConflictResolution
    {
        [EnumMember]
        KeepExisting,
        [EnumMember]
        KeepBoth
    }
}
