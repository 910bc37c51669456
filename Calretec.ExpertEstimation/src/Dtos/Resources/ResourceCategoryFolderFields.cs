/*
 * Bit flags for resource category folder fields; only Name (1) is defined beside None (0).
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[DataContract]
[Flags]
public enum ResourceCategoryFolderFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    Name = 1 << 0,
}
