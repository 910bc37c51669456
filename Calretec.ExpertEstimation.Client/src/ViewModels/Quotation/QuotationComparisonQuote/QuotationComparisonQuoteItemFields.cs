/*
 * Flag values naming the editable fields of a quotation comparison quote item, each a distinct
 * power of two so fields combine with bitwise OR; for example, Factor | TaxImpost is 12.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote
{
    [Flags]
    public enum QuotationComparisonQuoteItemFields
    {
        /// <summary>
        /// None is 0, so a value with no fields set compares equal to None.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        None = 0,

        /// <summary>
        /// Comments is the only member marked SupportsReplace.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        [EnumMember]
        Comments = 1,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Rate")]
        QuotersRate = 2,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        Factor = 4,

        [Description("Tax Impost")]
        [EnumMember]
        [SupportedInEditions(Editions.All)]
        TaxImpost = 8,

        /// <summary>
        /// The display text differs from the member name here, as it does for QuotersRate, QuoterId
        /// and CurrencyCode.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [Description("% Independent Cost Estimate")]
        [EnumMember]
        PercentageAllocated = 16,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Currency")]
        CurrencyCode = 32,

        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [Description("Rate Source")]
        QuoterId = 64,

        [EnumMember]
        [SupportedInEditions(Editions.All)]
        [Description("Quote Quantity Factor")]
        QuantityFactor = 128
    }
}
