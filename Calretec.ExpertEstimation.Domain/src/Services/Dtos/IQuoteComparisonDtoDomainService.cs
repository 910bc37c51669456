/*
 * Declares building a quoter DTO for a comparison; when omitted, quote details default to null and
 * the total to zero.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public interface IQuoteComparisonDtoDomainService
    {
        QuoterDto ToDto(Guid comparisonId, IQuoter quoter, IQuotationComparisonQuote quoteDetails = null, decimal total = 0.0M);
    }
}
