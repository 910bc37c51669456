/*
 * Bit flags that pick the columns of a quoter's RFQ line. Every member has a Description label,
 * and none carries SupportsReplace. Members combine by bitwise OR; for example, Quantity |
 * QuotedRate | QuotedTotal = 8 + 64 + 128 = 200.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations;

[DataContract]
[Flags]
public enum QuotationComparisonQuoterRfqFields
{
    /// <summary>
    /// None also carries a Description label, so code reading labels gets "None" for the empty set.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("None")]
    None = 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Order Number")]
    OrderNumber = 1 << 0,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Resource Name")]
    ResourceName = 1 << 1,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Resource Description")]
    ResourceDescription = 1 << 2,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Quantity")]
    Quantity = 1 << 3,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Unit")]
    Unit = 1 << 4,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Currency")]
    Currency = 1 << 5,

    /// <summary>
    /// QuotedRate (64) and QuotedTotal (128) are separate bits, so either can be picked without the
    /// other.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Quoted Rate")]
    QuotedRate = 1 << 6,

    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Quoted Total")]
    QuotedTotal = 1 << 7,

    /// <summary>
    /// Comments is the top bit, 1 &lt;&lt; 8 = 256, so all nine non-zero flags sum to 511.
    /// </summary>
    [EnumMember]
    [SupportedInEditions(Editions.All)]
    [Description("Comments")]
    Comments = 1 << 8,
}
