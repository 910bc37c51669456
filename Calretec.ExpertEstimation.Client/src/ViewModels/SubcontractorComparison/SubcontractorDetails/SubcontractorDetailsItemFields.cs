/*
 * Bit flags for subcontractor details item fields. Every member carries EnumMember for data
 * contract serialization and is supported in all editions, and each member except None has display
 * text in a Description attribute. Values combine by OR, for example QuotedRate | QuotedTotal = 1
 * | 2 = 3.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    [Flags]
    public enum SubcontractorDetailsItemFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        None = 0,

        [Description("Quoted Rate")]
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        QuotedRate = 1,

        [EnumMember]
        [Description("Quoted Total")]
        [SupportedInEditions(Editions.All)]
        QuotedTotal = 1 << 1,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("% Independent Cost Estimate")]
        IndependentCostEstimatePercent = 1 << 2,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Rate Source")]
        RateSource = 1 << 3,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Comments")]
        Comments = 1 << 4,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Factor")]
        Factor = 1 << 5,

        /// <summary>
        /// No member uses bit 1 &lt;&lt; 6 (64); this member is 128, so the flag values skip a bit
        /// and code must not treat them as contiguous.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [Description("Override Estimated Quantity")]
        [EnumMember]
        OverrideEstimatedQuantity = 1 << 7,

        [Description("Resource State")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        ResourceState = 1 << 8,

        [Description("Override Quantity")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        OverrideQuantity = 1 << 9
    }
}
