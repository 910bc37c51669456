/*
 * Flags for the fields of a subcontractor comparison: Name (1) and Description (1 << 1, which is
 * 2), both tagged SupportsReplace, with None as 0. Name | Description is 3.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Attributes;

using System;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [Flags]
    public enum SubcontractorComparisonFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Name")]
        [SupportsReplace]
        Name  = 1,
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Description")]
        [SupportsReplace]
        Description = (1 << 1),
    }
}
