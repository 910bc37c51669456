/*
 * Calculates one quotation comparison quote within its calculation context and returns that
 * quote's result. The caller supplies a message source and a list for project messages, so
 * messages gather in a list the caller owns.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparisonCalculator
{
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface IQuotationComparisonQuoteCalculatorDomainService
    {
        IQuotationComparisonQuoteCalculationResult Calculate(
            IQuotationComparisonQuoteCalculationContext quoteContext,
            IQuotationComparisonQuote quote,
            ProjectMessageSource messageSource,
            List<ProjectMessage> projectMessages);
    }
}
