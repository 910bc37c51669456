/*
 * Bit flags that pick fields of a quoter in a quotation comparison. Name (1) and Notes (2) carry
 * SupportsReplace, and QuoterFactor (4) is the third bit.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations;

[DataContract]
[Flags]
public enum QuotationComparisonQuoterFields
{
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [SupportsReplace]
    Name = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [SupportsReplace]
    Notes = 1 << 1,

    /// <summary>
    /// QuoterFactor is the only member here with a Description label, and the only non-zero member
    /// without SupportsReplace.
    /// </summary>
    [EnumMember]
    [Description("Quoter Factor")]
    [SupportedInEditions(Editions.All)]
    QuoterFactor = 1 << 2,
}
