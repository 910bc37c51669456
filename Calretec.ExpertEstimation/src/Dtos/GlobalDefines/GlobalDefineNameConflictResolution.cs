/*
 * Choices for handling a clashing global define name; NoConflict comes first, so it is the default
 * value of zero.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines;

[DataContract]
public enum GlobalDefineNameConflictResolution
{
    [EnumMember]
    NoConflict,

    [EnumMember]
    KeepExisting,

    [EnumMember]
    KeepBoth,
}
