/*
 * Builds a QuoterDto for one quoter in a quotation comparison, adding that quoter's quote details
 * and the total only when the quoter has a quote.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class QuoteComparisonDtoDomainService : DomainService, IQuoteComparisonDtoDomainService
    {
        public QuoterDto ToDto(
            Guid comparisonId, 
            IQuoter quoter, 
            IQuotationComparisonQuote quoteDetails,
            decimal total)
        {
            QuoterDto quoterDto = new QuoterDto
                {
                    Id = quoter.Id,
                    Name = quoter.Name,
                    Notes = quoter.Notes,
                    QuoterFactor = quoter.QuoterFactor
                };

            // With no quote details, only the quoter's own fields are set; comparison id, quote
            // id, rank, selection flags and Total keep their defaults, so the total argument is
            // dropped.
            if (quoteDetails != null)
            {
                quoterDto.PercentDifference = quoteDetails.PercentDifference;
                quoterDto.QuotationComparisonId = comparisonId;
                quoterDto.QuoteId = quoteDetails.Id;
                quoterDto.Rank = quoteDetails.Rank;
                quoterDto.SelectedQuote = quoteDetails.SelectedQuote;
                quoterDto.SelectedQuoteConfirmed = quoteDetails.SelectedQuoteConfirmed;
                quoterDto.Total = total;
            }

            return quoterDto;
        }
    }
}
