/*
 * The read-only fields a quote line needs for calculation: quoter and resource ids, the rate with
 * its currency, factors, tax impost and allocated percentage.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces.QuotationComparison
{
    public interface IHaveQuoteLineCalculationFields : IIdentifiable
    {
        Guid QuotationResourceId { get; }
        decimal QuotersRate { get; }
        string CurrencyCode { get; }
        decimal Factor { get; }
        decimal TaxImpost { get; }
        decimal PercentageAllocated { get; }
        Guid QuoterId { get; }
        decimal QuantityFactor { get; }
    }
}
