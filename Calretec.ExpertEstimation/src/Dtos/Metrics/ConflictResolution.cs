/*
 * Choices for a metric conflict. Without explicit values, KeepExisting is zero and so is the
 * default.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Metrics;

[DataContract]
public enum ConflictResolution
{
    [EnumMember]
    KeepExisting,

    [EnumMember]
    KeepBoth,
}
