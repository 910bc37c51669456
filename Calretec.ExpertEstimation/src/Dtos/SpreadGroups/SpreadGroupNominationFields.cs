/*
 * Flags for spread group nomination fields: None (0) for all editions, and a single Nomination bit
 * (1) tagged for the Genesis edition only.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.FeatureToggling;

using System;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups
{
    [Flags]
    [DataContract]
    public enum SpreadGroupNominationFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        [Description("Nomination")]
        Nomination = 1,
    }
}
