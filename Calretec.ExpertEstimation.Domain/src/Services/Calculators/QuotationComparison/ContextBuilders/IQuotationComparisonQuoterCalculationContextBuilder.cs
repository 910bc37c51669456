/*
 * Builds a quoter context from a comparison context and one quoter model. It is the second link
 * after the builder that turns a run context into a comparison context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public interface IQuotationComparisonQuoterCalculationContextBuilder : IAmAQuotationComparisonCalculatorDependency
    {
        IQuotationComparisonQuoterCalculationContext Build(IQuotationComparisonComparisonCalculatorContext comparisonContext, IQuotationComparisonQuoterCalculationModel quoter);
    }
}
