/*
 * Declares the mostly read-only inputs for calculating one quote in a quotation comparison. It
 * covers calculated resource summaries looked up by Guid or by name, matrix results by matrix
 * name, and quotation resources. It also carries project currencies, the quoter's name and factor,
 * comparison identity, a nullable previous quote total and Variables.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IQuotationComparisonQuoteCalculationContext
    {
        IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; }
        IDictionary<string, IResourceCalculationResultSummary> CalculatedResourcesByName { get; }

        /// <summary>
        /// This is the only member with a setter, so anyone holding the context can replace the
        /// whole matrix results map.
        /// </summary>
        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }

        IDictionary<string, IQuotationResource> GetResourceDictionary();
        IQuotationResource GetResourceById(System.Guid resourceId);

        ProjectCurrencyDto[] ProjectCurrencies { get; }

        bool IsOriginalValuesQuote { get; }

        decimal QuoterFactor { get; }

        string QuoterName { get; }

        Guid QuoteComparisonId { get; }

        string QuoteComparisonName { get; }

        decimal? PreviousQuoteTotal { get; }

        Variables Variables { get; }
    }
}
