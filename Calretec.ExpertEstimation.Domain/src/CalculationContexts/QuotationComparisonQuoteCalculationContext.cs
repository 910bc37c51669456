/*
 * Gathers what is needed to calculate one quote of a quotation comparison: calculated resource
 * summaries indexed by id and by name, matrix results, the quote's resources, the quoter's name
 * and factor, the previous quote total, and variables. The constructor builds both indexes from
 * the same list, so each summary can be reached either way. The resource lookups run over the
 * quote's resource sequence on every call rather than over a stored index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public class QuotationComparisonQuoteCalculationContext : IQuotationComparisonQuoteCalculationContext
    {
        public QuotationComparisonQuoteCalculationContext(List<IResourceCalculationResultSummary> calculatedResources, IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation, IEnumerable<IQuotationResource> quotationComparisonResources, bool isOriginalValuesQuote, decimal quoterFactor, string quoterName, Guid quoteComparisonId, string quoteComparisonName, decimal? previousQuoteTotal, GlobalVariables globalVariables, GlobalVariables takeOffVariables ,ProjectCurrencyDto[] projectCurrencies)
        {
            CalculatedResourcesById = calculatedResources.ToDictionaryWithCapacity(r => r.Id, r => r);
            CalculatedResourcesByName = calculatedResources.ToDictionaryWithCapacity(r => r.Name, r => r);
            // The caller's dictionary is kept as it is, and the public setter lets it be replaced
            // later.
            MatrixItemResultsByMatrixName = matrixItemsByMatrixNameAndLocation;
            QuotationComparisonResources = quotationComparisonResources;
            IsOriginalValuesQuote = isOriginalValuesQuote;
            QuoterFactor = quoterFactor;
            QuoterName = quoterName;
            QuoteComparisonId = quoteComparisonId;
            QuoteComparisonName = quoteComparisonName;
            PreviousQuoteTotal = previousQuoteTotal;
            // Only the global and take-off variable slots are filled; the other three constructor
            // arguments are passed as null.
            Variables = new Variables(globalVariables,null, null, takeOffVariables,null);
            ProjectCurrencies = projectCurrencies;
        }

        public IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; private set; }
        public IDictionary<string, IResourceCalculationResultSummary> CalculatedResourcesByName { get; private set; }
        public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }

        public IDictionary<string, IQuotationResource> GetResourceDictionary()
        {
            // A new dictionary is built on every call, and two resources with the same
            // ResourceName make ToDictionary throw an ArgumentException.
            return QuotationComparisonResources.ToDictionary(i => i.ResourceName, i => i);
        }

        public IEnumerable<IQuotationResource> QuotationComparisonResources { get; private set; }

        public IQuotationResource GetResourceById(Guid resourceId)
        {
            // First throws InvalidOperationException when no resource has the id, and returns the
            // earliest match if several do.
            return QuotationComparisonResources.First(i => i.Id == resourceId);
        }

        public ProjectCurrencyDto[] ProjectCurrencies { get; private set; }
        public bool IsOriginalValuesQuote { get; private set; }
        public decimal QuoterFactor { get; private set; }
        public string QuoterName { get; set; }
        public Guid QuoteComparisonId { get; set; }
        public string QuoteComparisonName { get; set; }
        public decimal? PreviousQuoteTotal { get; set; }
        public Variables Variables { get; private set; }
    }
}
