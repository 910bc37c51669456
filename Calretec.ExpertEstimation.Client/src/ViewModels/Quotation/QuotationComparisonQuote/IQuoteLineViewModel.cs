/*
 * Declares the read-only values of one identifiable quote line in a quotation comparison:
 * comments, the quoter's rate and currency, factor, tax impost, allocated percentage, quoter id
 * and quantity factor.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote;

public interface IQuoteLineViewModel : IIdentifiable
{
    string Comments { get; }

    decimal QuotersRate { get; }

    string CurrencyCode { get; }

    decimal Factor { get; }

    decimal TaxImpost { get; }

    decimal PercentageAllocated { get;}

    Guid QuoterId { get; }

    decimal QuantityFactor { get; }

}
