using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Quotations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote;

/// <summary>
/// One quote line of a quotation comparison quote in its grid; property names match
/// QuotationComparisonQuoteItemFields, so updates and pastes find them by field name.
/// </summary>
public class QuoteLineViewModel : ValidatedModelBase, IQuoteLineViewModel
{
    public QuoteLineViewModel(QuoteLineDto dto)
    {
        Id = dto.Id;
        UpdateFrom(dto);
    }

    /// <summary>
    /// Takes the line's values from the server's copy of it.
    /// </summary>
    public void UpdateFrom(QuoteLineDto dto)
    {
        Comments = dto.Comments;
        QuotersRate = dto.QuotersRate;
        CurrencyCode = dto.CurrencyCode;
        Factor = dto.Factor;
        TaxImpost = dto.TaxImpost;
        PercentageAllocated = dto.PercentageAllocated;
        QuoterId = dto.QuoterId;
        QuantityFactor = dto.QuantityFactor;
    }

    public Guid Id { get; }

    public string Comments { get; set; }

    public decimal QuotersRate { get; set; }

    public string CurrencyCode { get; set; }

    public decimal Factor { get; set; }

    public decimal TaxImpost { get; set; }

    public decimal PercentageAllocated { get; set; }

    public Guid QuoterId { get; set; }

    public decimal QuantityFactor { get; set; }
}
