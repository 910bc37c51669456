/*
 * Flags for take-off set fields: Name (1), Description (2) and ReferenceName (4), with None as 0.
 * Every member is tagged for all editions, and each of the three fields is tagged SupportsReplace.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

using System;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    [Flags]
    [DataContract]
    public enum TakeOffSetFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Name")]
        [SupportsReplace]
        Name = (1 << 0),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Description")]
        [SupportsReplace]
        Description = (1 << 1),

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Reference Name")]
        [SupportsReplace]
        ReferenceName = (1 << 2),
    }
}
