/*
 * Bit flags for the name and description of a quotation comparison. Both carry SupportsReplace and
 * Description labels, and together they equal 3.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations;

[DataContract]
[Flags]
public enum QuotationComparisonFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Name")]
    [SupportsReplace]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Description")]
    [SupportsReplace]
    Description = 1 << 1,
}
