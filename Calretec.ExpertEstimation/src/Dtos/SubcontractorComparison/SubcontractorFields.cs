/*
 * Flags for subcontractor fields, all tagged for every edition, with None as 0. Name and Notes are
 * tagged SupportsReplace; Factor and IsExcluded are not.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [Flags]
    public enum SubcontractorFields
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
        [Description("Notes")]
        [SupportsReplace]
        Notes = (1 << 1),
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Factor")]
        Factor = (1 << 2),
        /// <summary>
        /// The four bits together give 15, which is 1 | 2 | 4 | 8.
        /// </summary>
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Is Excluded")]
        IsExcluded = (1 << 3),
    }
}
